using UnityEngine;

public class TiltControl : MonoBehaviour {

	public float x;
	public GameObject cam;
	public GameObject camFocus;

	public float LastTilt;
	
	public virtual void Start () {
		x = Input.acceleration.x;
		LastTilt = x / 2; 
	}
	
	// Update is called once per frame
	public virtual void Update () {
		x = Input.acceleration.x;


		// Lerp runs from the previous smoothed position toward the current half-tilt by one
		// fixed-step fraction, so the camera moves only slightly each frame.
		float smooth = Mathf.Lerp (LastTilt, x / 2, Time.fixedDeltaTime);
		
		Vector3 tmpcam = cam.transform.position;
		
		tmpcam.x = smooth;
		
		cam.transform.position = tmpcam;			
			
		cam.transform.LookAt(camFocus.transform.position);
		
		
		LastTilt = smooth;
	}

}
