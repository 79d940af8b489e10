/*
 * Marks a ball entry in a selection list as unlocked and moves the rd marker onto the selected
 * entry.
 */
using UnityEngine;
using UnityEngine.UI;

public class balllocking : MonoBehaviour 
{
	public int BallNumb;
	public GameObject BallLock;
	public RectTransform rd;
	
	private bool IsSet = false;

	public virtual void Start()
	{
		BalLock();
	}
	
	public virtual void BalLock()
	{
		
		// A stored 1 under BallN hides BallLock, except on the object named "1"; IsSet limits this
		// to the first call.
		if (PlayerPrefs.GetInt ("Ball" + BallNumb, 0) == 1 && !IsSet)
		{
			IsSet = true;
			if (this.name != "1")
					BallLock.SetActive(false);
		}
		
		
		
		if (PlayerPrefs.GetString("SelectedBall") == "Ball" + BallNumb)
			rd.anchoredPosition = GetComponent<RectTransform>().anchoredPosition;
	}
	
	public virtual void BalSel()
	{
		rd.anchoredPosition = GetComponent<RectTransform>().anchoredPosition;
	}
}
