/*
 * Drives the player's throw as a phase machine held in ShotMode. Activate spawns a ball in hand
 * and opens standby, where FixedUpdate moves and turns FPC from the button flags and touch drags.
 * Each Shot call moves one phase on: first an oscillating power gauge, then an oscillating angle
 * gauge, then the launch. After the launch, the second camera follows the ball until it sleeps or
 * a Destroy message arrives. GameContr is then sent the matching end message and the phase goes
 * idle.
 */
using UnityEngine;
using UnityEngine.UI;



[System.Serializable]
public class Actions : MonoBehaviour {



public Camera FirstCamera;

public GameObject SecondCamera;

public GameObject FPC;

private bool MovingRight;
private bool MovingLeft;

private bool RotRight;
private bool RotLeft;

public int ShotMode;

public GameObject PowerObj;
public GameObject AngleObj;

public GameObject GameContr;

public GameObject ExitMenu;

private float ShotPower;
private float ShotAngle;
/// <summary>
/// Direction of the gauge sweep; it flips when the fill reaches 0 or 1, and Shot sets it true at
/// the start of each sweep.
/// </summary>
private bool IsShotRising;

private GameObject ActHandSpawn;

private bool Destroyed;

/// <summary>
/// Set by Activate("Pig") or DestroyPig; it picks which end messages GameContr receives.
/// </summary>
private bool IsPig;

public bool IsFoul;

public float MaxWalk;

public GameObject ad;



// Use this for initialization
void Start () 
{
	ad = GameObject.Find("Ads");

// Idle until Activate opens a turn.
ShotMode = 5;


}

void SpawnBall(string name)
{
string Ballname = "Balls/" + name;

ActHandSpawn = Instantiate(Resources.Load(Ballname)) as GameObject;
ActHandSpawn.transform.parent = FPC.transform;
ActHandSpawn.transform.position=FPC.transform.position+FPC.transform.forward*1.3f+FPC.transform.up*(-1.3f);
ActHandSpawn.name=Ballname+Time.time;
}

void FixedUpdate () 
{

//shot animation
if(ShotMode == 4)
	{
	if(!IsPig)
		{

		if(!Destroyed)
			{
			Vector3 CamPos = SecondCamera.transform.position;
			// Keeps the camera between the origin and the ball: at ball z 10 the camera sits at z
			// 6; at z -10 it sits at -9.
			if (ActHandSpawn.transform.position.z >= 0)
				CamPos.z = ActHandSpawn.transform.position.z*0.6f;
			else
				CamPos.z = ActHandSpawn.transform.position.z*0.9f;
			SecondCamera.transform.position = CamPos;
			Quaternion lookRotation = Quaternion.LookRotation(ActHandSpawn.transform.position - SecondCamera.transform.position);
			SecondCamera.transform.rotation = Quaternion.Slerp(SecondCamera.transform.rotation, lookRotation, 6 * Time.deltaTime);

			// A sleeping body is taken as the ball having stopped; the ShotMode check sends the
			// end message only once.
			if(ActHandSpawn.GetComponent<Rigidbody>().IsSleeping() == true)
				{
				if(ShotMode == 4)
					{

					ShotMode = 5;
					GameContr.SendMessage("EndedPlayerMove", ActHandSpawn);
					ResetCamera();
					} 	
				
				}
			


			}
		else
			{
			if(ShotMode == 4)
				{
				ShotMode = 5;
				GameContr.SendMessage("EndedPlayerMove_Out");
				Destroyed = false;
				ResetCamera();
				}
			}
		}


	else
		{
		if(!Destroyed)
			{
			Vector3 CamPos = SecondCamera.transform.position;
			if (ActHandSpawn.transform.position.z >= 0)
				CamPos.z = ActHandSpawn.transform.position.z*0.6f;
			else
				CamPos.z = ActHandSpawn.transform.position.z*0.9f;
			SecondCamera.transform.position = CamPos;

			Quaternion lookRotation = Quaternion.LookRotation(ActHandSpawn.transform.position - SecondCamera.transform.position);
			SecondCamera.transform.rotation = Quaternion.Slerp(SecondCamera.transform.rotation, lookRotation, 6 * Time.deltaTime);

			if(ActHandSpawn.GetComponent<Rigidbody>().IsSleeping() == true)
				if(ShotMode == 4)
					{
						// A foul flagged by OnFoul while the pig rolled removes that ball and
						// reports it as out; the flag is then cleared for the next turn.
						if(IsFoul == false)
							{
							ShotMode = 5;
							GameContr.SendMessage("EndedPlayerMovePig", ActHandSpawn);
									ResetCamera();
							}
						else
							{
							Destroy(ActHandSpawn);
							IsFoul = false;
							ShotMode = 5;
							GameContr.SendMessage("EndedPlayerMove_OutPig");
							Destroyed = false;
							ResetCamera();
							}	
					}
					
			
			}
		else
			{
			// Reached after DestroyPig or Destroy sets Destroyed; the flag is cleared so the next
			// throw is followed again.
			ShotMode = 5;
			GameContr.SendMessage("EndedPlayerMove_OutPig");
			Destroyed = false;
			ResetCamera();
			}
		}
	
	}



//standby power
if (ShotMode == 0)
	{
Time.timeScale = 1f;

if(MovingRight == true)
	if(FPC.transform.position.x < MaxWalk) 
		FPC.transform.position = new Vector3 (FPC.transform.position.x + 0.05f, FPC.transform.position.y, FPC.transform.position.z);

if(MovingLeft == true)
	if(FPC.transform.position.x > -MaxWalk) 
		FPC.transform.position = new Vector3 (FPC.transform.position.x - 0.05f, FPC.transform.position.y, FPC.transform.position.z);

if(RotRight == true)
	FPC.transform.Rotate(Vector3.up * Time.deltaTime * 10);
if(RotLeft == true)
	FPC.transform.Rotate(-Vector3.up * Time.deltaTime * 10);

	// A touch drag moves FPC by 0.02 per pixel of movement, within about ±2.5 rather than MaxWalk.
	// The check comes before the step, so one step can pass the bound slightly.
	if (Input.touchCount > 0)
	if (Input.GetTouch(0).phase == TouchPhase.Moved)
		{
		Vector2 TouchPos = Input.GetTouch(0).deltaPosition;
		if(TouchPos.x < 0)
			{
			if (FPC.transform.position.x > -2.5f)
				{
				Vector3 FPCPos = FPC.transform.position;
				FPCPos.x = FPC.transform.position.x + ((TouchPos.x * 0.02f));
				FPC.transform.position = FPCPos;
				}
			}

		if(TouchPos.x > 0)
			{
			if (FPC.transform.position.x < 2.5f)
				{
				Vector3 FPCPos = FPC.transform.position;
				FPCPos.x = FPC.transform.position.x + ((TouchPos.x * 0.02f));
				FPC.transform.position = FPCPos;
				}
			}
		}

	}

//rising power
if(ShotMode == 1)
if(IsShotRising == true)
	{
	// At a fixed step of 0.02 s the gauge gains 0.01 per step, so a full sweep from 0 to 1 takes
	// two seconds.
	ShotPower+=Time.fixedDeltaTime * 0.5f;
	PowerObj.GetComponent<Image>().fillAmount = ShotPower;
	// The turn is decided on the Image fill, which Unity clamps to 0..1. ShotPower itself can pass
	// 1 or 0 by up to one step before it reverses.
	if(!(PowerObj.GetComponent<Image>().fillAmount<1))
		IsShotRising = false;
	}
	else
	{
	ShotPower-=Time.fixedDeltaTime * 0.5f;
	PowerObj.GetComponent<Image>().fillAmount = ShotPower;
	if(!(PowerObj.GetComponent<Image>().fillAmount>0))
		IsShotRising = true;
	}

//rising angle
if(ShotMode == 2)
if(IsShotRising == true)
	{
	ShotAngle+=Time.fixedDeltaTime * 0.5f;
	AngleObj.GetComponent<Image>().fillAmount = ShotAngle;
	if(!(AngleObj.GetComponent<Image>().fillAmount<1))
		IsShotRising = false;
	}
	else
	{
	ShotAngle-=Time.fixedDeltaTime * 0.5f;
	AngleObj.GetComponent<Image>().fillAmount = ShotAngle;
	if(!(AngleObj.GetComponent<Image>().fillAmount>0))
		IsShotRising = true;
	}

//shooting
if(ShotMode == 3)
{

ActHandSpawn.GetComponent<Rigidbody>().isKinematic = false;

			// Power scales the whole vector: power 0.5, angle 0.25 and forward (0,0,1) give a
			// velocity of (0, 2.5, 10). VelocityChange ignores the ball's mass.
			Vector3 MoveBall = new Vector3(FPC.transform.forward.x,ShotAngle,FPC.transform.forward.z)*ShotPower*20;
			ActHandSpawn.transform.parent = FPC.transform.parent;

			ActHandSpawn.GetComponent<Rigidbody>().maxAngularVelocity = 100;

				ActHandSpawn.GetComponent<Rigidbody>().AddForce(MoveBall,ForceMode.VelocityChange);

				ActHandSpawn.GetComponent<Rigidbody>().AddTorque((ActHandSpawn.transform.right * 500),ForceMode.VelocityChange);

				// A higher threshold lets the ball fall asleep sooner, and sleeping is what ends
				// the move in phase 4.
				ActHandSpawn.GetComponent<Rigidbody>().sleepThreshold = ActHandSpawn.GetComponent<Rigidbody>().sleepThreshold * 8;

				Vector3 CamTemp = SecondCamera.transform.position;
		CamTemp.z = ActHandSpawn.transform.position.z;  
		SecondCamera.transform.position = CamTemp;

		SecondCamera.GetComponent<Camera>().enabled = true;
		FirstCamera.enabled = false;

// Empties both gauges for the next turn.
Reset();

ShotMode = 4;

}

//ShotMode -> 5 = Do nothing
//ShotMode -> 4 = The moving ball camera
//ShotMode -> 3 = Shooting
//ShotMode -> 2 = Setting angle
//ShotMode -> 1 = Setting power
//ShotMode -> 0 = Standby
}


void LeftUp()
	{
	MovingLeft = false;
	}
void LeftDown()
	{
	MovingLeft = true;
	}
void RightUp()
	{
	MovingRight = false;
	}
void RightDown()
	{
	MovingRight = true;
	}
void RLeftUp()
	{
	RotLeft = false;
	}
void RLeftDown()
	{
	RotLeft = true;
	}
void RRightUp()
	{
	RotRight = false;
	}
void RRightDown()
	{
	RotRight = true;
	}


void Shot()
{
	// The phases are tested from last to first, so one call moves on only one phase. Tested from 0
	// upward, a single call would run through to the launch.
	if(ShotMode == 2)
		{
		ShotMode = 3;
		IsShotRising = true;
		}
	if(ShotMode == 1)
		{
		ShotMode = 2;
		IsShotRising = true;
		}

	if(ShotMode == 0)
		{
		ShotMode = 1;
		IsShotRising = true;
		ShotPower = 0;
		ShotAngle = 0;
		}
}


void Reset()
{
PowerObj.GetComponent<Image>().fillAmount = 0;
AngleObj.GetComponent<Image>().fillAmount = 0;
}

/// <summary>
/// Forces the follow phase, so the next FixedUpdate reports the ball as out even if it was still
/// rolling.
/// </summary>
void Destroy()
{
Debug.Log("Destroyed");
Destroyed = true;
ShotMode = 4;
}

void DestroyPig()
{
Debug.Log("Destroyed");
Destroyed = true;
ShotMode = 4;
IsPig = true;
}

/// <summary>
/// Any name other than "Pig" is loaded from Resources under Balls/ as a normal ball.
/// </summary>
void Activate(string name)
{
	ShotMode = 0;
	if(name == "Pig")
	{
	IsPig = true;
	SpawnBall("Pig");
	}
	else
	{
	IsPig = false;
	SpawnBall(name);
	}
}

void ResetCamera()
{

FirstCamera.enabled = true;
SecondCamera.GetComponent<Camera>().enabled = false;

}

void Pause()
{
ExitMenu.SetActive(true);
}

void Exit()
{

// The Ads object may be absent, since Start looks it up by name.
if (ad != null)
	{
	ad.SendMessage("InterDestroy");
	}
Application.LoadLevel("mainmenu");
}

void CancelExit()
{
ExitMenu.SetActive(false);
}

void OnFoul()
{
IsFoul = true;
}

void OnFoulExit()
{
IsFoul = false;
}




}
