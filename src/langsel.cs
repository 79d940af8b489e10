/*
 * Skips the language picker when a language is stored and otherwise shows it; loadlang stores the
 * chosen code and opens mainmenu.
 */
using UnityEngine;

public class langsel : MonoBehaviour {

	public GameObject  loading;
	public GameObject selectlang;
	public virtual void Start () {
		if(PlayerPrefs.GetString("lang","none")!="none")
		{
			loading.SetActive(true);
			Application.LoadLevel("mainmenu");
		}else
			selectlang.SetActive(true);
	}
	
	// Update is called once per frame
	public virtual void Update () {
	
	}
	
	public virtual void loadlang(string lang)
	{
		selectlang.SetActive(false);
		loading.SetActive(true);
		// The menu and game scenes load a table only for en or pl.
		PlayerPrefs.SetString("lang",lang);
		Application.LoadLevel("mainmenu");
	}
}
