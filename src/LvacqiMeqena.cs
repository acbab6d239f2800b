/*
 * Animates a door and a drum. Every two seconds ChangeSpeed picks a random drum speed and, unless
 * a toggle is already pending, schedules the door to flip state after 0 to 4 whole seconds. Update
 * eases the door's z angle toward angle1 when open and angle2 when closed, and the drum turns only
 * while the door is within 3 degrees of angle2.
 */
using UnityEngine;

public class LvacqiMeqena : MonoBehaviour 
{
	[SerializeField]
	Transform baraban;
	
	[SerializeField]
	Transform door;

	Vector3 doorRotation;
	float door_rotation;

	float speed = 5;
	bool isOpened = true;

	[SerializeField]
	float angle1;
	[SerializeField]
	float angle2;

	[SerializeField]
	float doorRotSpssd = 5;

	// Use this for initialization
	void Start () 
	{
		doorRotation = door.localRotation.eulerAngles;
		door.localRotation = Quaternion.Euler(doorRotation.x,doorRotation.y,angle1);
		door_rotation = angle1;

		InvokeRepeating("ChangeSpeed",0,2);
	}

	[SerializeField]
	float[] speeds;

	void ChangeSpeed()
	{
		int i = Random.Range(0,speeds.Length);
		speed = speeds[i];
		if(audio)
		{
			// Volume follows speed: 6 gives 0.4, raised to 0.5; 15 or more gives 1.
			audio.volume = Mathf.Clamp(speeds[i]/15,0.5f,1);
		}

		if(!IsInvoking("OpenCloseDoor"))
		{
			Invoke("OpenCloseDoor",Random.Range(0,5));
		}
	}

	void OpenCloseDoor()
	{
		isOpened =  !isOpened;

		// Closing starts the sound and opening stops it.
		if(audio && !isOpened)
		{
			audio.Play();
		}
		else if(audio)
		{
			audio.Stop();
		}
	}
	
	// Update is called once per frame
	void Update () 
	{
		door_rotation = isOpened? Mathf.Lerp(door_rotation,angle1,doorRotSpssd*Time.deltaTime):
						   Mathf.Lerp(door_rotation,angle2,doorRotSpssd*Time.deltaTime);

		door.localRotation = Quaternion.Euler(doorRotation.x,doorRotation.y,door_rotation);

		if(Mathf.Abs(door_rotation - angle2)<3f)
		{
			baraban.RotateAroundLocal(Vector3.right,speed*Time.deltaTime);
		}
	}
}
