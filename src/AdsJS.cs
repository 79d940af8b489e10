using UnityEngine;




/// <summary>
/// Both methods are empty, so this component does nothing.
/// </summary>
public class AdsJS : MonoBehaviour
{





	public virtual void Start()
	{
		

	}



	public virtual void Update()
	{
	
		
	

	}

}
