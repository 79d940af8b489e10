using UnityEngine;

[System.Serializable]
public partial class AIContr : MonoBehaviour {

public Transform Raycaster;

public GameObject FPC;
public GameObject SecondCamera;
public GameObject GameContr;
private GameObject Pig;


private GameObject ActHandSpawn;

public Camera Cam;

private bool CanWork;
private bool IsCentered;

private bool Shoted;

private bool Destroyed;

private float ForceDecreaser = 1;

	public bool ShotStraight;
	public bool ShotUp_Low;
	public bool ShotUp_High;

	public float MaxWalk;

	public float MinRange;
	public float MaxRange;

	public int Dif;
	// Use this for initialization
void Start () 
{
Dif = PlayerPrefs.GetInt("Dif", 1);
Destroyed = false;
}

// Update is called once per frame
void Update () 
{
if(CanWork)
	CheckTrack();

if(Shoted)
	Check();

}

void PigGet(GameObject pigob)
{
	Pig = pigob;
}

void Activate()
{
CanWork = true;
SpawnBall("ballAI");
}

void Center()
{
float Dist = Cam.transform.position.x;

for (int i = 0; i < 50; i++)
{
float Centerx = Cam.transform.position.x - Dist / 50;
Vector3 CamPos = Cam.transform.position;
CamPos.x = Centerx;
Cam.transform.position = CamPos;


}

}

/// <summary>
/// Runs once per Activate: centers the view the first time, walks FPC toward the jack within MaxWalk and faces it,
/// then throws as Actions' shooting step does, with the strength that the distance needs. The aim
/// misses by up to MaxRange on the easiest difficulty and by up to MinRange on the hardest.
/// </summary>
void CheckTrack()
{
CanWork = false;
if(!IsCentered)
	{
	Center();
	IsCentered = true;
	}

float Range = Mathf.Lerp(MaxRange, MinRange, Dif / 2f);
Vector3 Target = Pig.transform.position + new Vector3(Random.Range(-Range, Range), 0, Random.Range(-Range, Range));

Vector3 FPCPos = FPC.transform.position;
FPCPos.x = Mathf.Clamp(Target.x, -MaxWalk, MaxWalk);
FPC.transform.position = FPCPos;
Vector3 Look = Target - FPC.transform.position;
Look.y = 0;
FPC.transform.rotation = Quaternion.LookRotation(Look);

// The upward part of the throw, as on the player's angle gauge.
float Angle = ShotStraight ? 0 : ShotUp_High ? 0.5f : ShotUp_Low ? 0.25f : 0;
Vector3 Way = Target - ActHandSpawn.transform.position;
Way.y = 0;
// In the air the ball covers 2*v*v*Angle/g, then it rolls v*v/(2*4) on the court (gravity 9.81,
// rolling slows it by 4 each second).
float Speed = Mathf.Sqrt(Way.magnitude / (2 * Angle / 9.81f + 1 / 8f)) * ForceDecreaser;

Rigidbody Body = ActHandSpawn.GetComponent<Rigidbody>();
Body.isKinematic = false;
ActHandSpawn.transform.parent = FPC.transform.parent;
Body.AddForce(new Vector3(FPC.transform.forward.x, Angle, FPC.transform.forward.z) * Speed, ForceMode.VelocityChange);
Body.AddTorque(ActHandSpawn.transform.right * 500, ForceMode.VelocityChange);
Body.sleepThreshold = Body.sleepThreshold * 8;

Vector3 CamTemp = SecondCamera.transform.position;
CamTemp.z = ActHandSpawn.transform.position.z;
SecondCamera.transform.position = CamTemp;
SecondCamera.GetComponent<Camera>().enabled = true;
Cam.enabled = false;

Shoted = true;
}

void SpawnBall(string name)
{
string Ballname = "Balls/" + name;

// Loads the prefab from Resources/Balls; the instance is parented to FPC so it moves and turns
// with the player until it is thrown.
ActHandSpawn = Instantiate(Resources.Load(Ballname)) as GameObject;
ActHandSpawn.transform.parent = FPC.transform;
// Places the ball 1.3 units ahead of and 1.3 units below FPC, in its local frame.
ActHandSpawn.transform.position=FPC.transform.position+FPC.transform.forward*1.3f+FPC.transform.up*(-1.3f);
ActHandSpawn.name=Ballname+Time.time;

ActHandSpawn.GetComponent<Rigidbody>().maxAngularVelocity = 100;

}



/// <summary>
/// Runs every frame while Shoted is set. It makes the second camera follow the ball and ends the
/// turn once the ball's Rigidbody sleeps, or at once if Destroy was received.
/// </summary>
void Check()
{

if(Shoted)
	{		
	if(!Destroyed)
		{
		Vector3 CamPos = SecondCamera.transform.position;
		// The camera trails the ball on z by a fixed fraction, 0.6 ahead of the origin and 0.9
		// behind it. For example, a ball at z=10 puts the camera at z=6.
		if (ActHandSpawn.transform.position.z >= 0)
			CamPos.z = ActHandSpawn.transform.position.z*0.6f;
		else
			CamPos.z = ActHandSpawn.transform.position.z*0.9f;
		SecondCamera.transform.position = CamPos;
		Quaternion lookRotation = Quaternion.LookRotation(ActHandSpawn.transform.position - SecondCamera.transform.position);
		SecondCamera.transform.rotation = Quaternion.Slerp(SecondCamera.transform.rotation, lookRotation, 6 * Time.deltaTime);

	if(ActHandSpawn.GetComponent<Rigidbody>().IsSleeping() == true)
		{
		if(Shoted)
			{

			// Cleared before the message is sent so the end of the move is reported only once.
			Shoted = false;


						GameContr.SendMessage("EndedAIMove", ActHandSpawn);
						ResetCamera();
			}
		}
	


		}
		else
		{
		// When the ball was destroyed, the turn ends as out and Destroyed is reset for the next
		// throw.
		Shoted = false;
		GameContr.SendMessage("EndedAIMove_Out");
		Destroyed = false;
		ResetCamera();
		}
	}
}

void Destroy()
{
Destroyed = true;
}

void ResetCamera()
{
Cam.enabled = true;
	

SecondCamera.GetComponent<Camera>().enabled = false;

				
}


}
