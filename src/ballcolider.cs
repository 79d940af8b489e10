using UnityEngine;

public class ballcolider : MonoBehaviour {

	public bool shoted;
	public virtual void OnTriggerEnter(Collider col)
	{
		// A ball that has been shot is ignored here, so it is not counted as lost.
		if(col.gameObject.name == "PlayGround"&&!shoted)
		{
			Destroy(gameObject);
			// The computer's own ball goes back to it; every other ball is the player's.
			GameObject.Find(name.StartsWith("Balls/ballAI") ? "AI" : "Actions").SendMessage("Destroy");
		}
	}

	public virtual void IsShoted()
	{
		shoted = true;
	}
}
