using UnityEngine;
using AdNetwork;




/// <summary>
/// Lives across scene loads and hands the game's interstitial requests on to the ad network.
/// </summary>
public class AdsJS : MonoBehaviour
{

	private Interstitial interstitial;



	public virtual void Start()
	{
		DontDestroyOnLoad(gameObject);

	}



	public virtual void Update()
	{
	
		
	

	}

	public virtual void InterRequest()
	{
		interstitial = new Interstitial();
		interstitial.Request();
	}

	public virtual void InterOpen()
	{
		if (interstitial != null && interstitial.IsLoaded())
			interstitial.Show();
	}

	public virtual void InterDestroy()
	{
		if (interstitial != null)
			interstitial.Destroy();
		interstitial = null;
	}

}
