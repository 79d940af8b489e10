/*
 * Pulses the Glass image's tint between white and ColorCel on each physics step.
 */
using UnityEngine;

public class GlassShining : MonoBehaviour {

	public UnityEngine.UI.Image Glass;
	public Color ColorCel;

	public virtual void Start () {
		Application.targetFrameRate = 30;
	}
	
	public virtual void FixedUpdate () {
		// Maps the sine's -1..1 range onto 0..1.
		var Stage = Mathf.Sin(0.8f * Time.time)/2+0.5f;
		var ColorForGlass = Color.Lerp(Color.white, ColorCel, Stage);

		Glass.color =  ColorForGlass;
	}
}
