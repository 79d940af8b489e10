/*
 * Reports the pig's fall and its foul-zone entry and exit to the Actions object by message.
 */
using UnityEngine;

public class pigcolider : MonoBehaviour {

	public virtual void OnTriggerEnter(Collider col)
	{
		if(col.gameObject.name == "PlayGround")
		{
			Destroy(gameObject);
			// SendMessage calls DestroyPig on the scripts of the Actions object.
			GameObject.Find("Actions").SendMessage("DestroyPig");
		}

		if(col.gameObject.name == "FaulSphere")
			GameObject.Find("Actions").SendMessage("OnFoul");
	}

	public virtual void OnTriggerExit(Collider col)
	{
		if(col.gameObject.name == "FaulSphere")
			GameObject.Find("Actions").SendMessage("OnFoulExit");
	}
}
