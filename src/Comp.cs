/*
 * Spins the disk bone every frame and, on any collision, switches the parent's texture to tex2 and
 * lights the light, restoring tex1 and the light after ressetTime seconds.
 */
using UnityEngine;

public class Comp : MonoBehaviour 
{
	[SerializeField]
	GameObject parent;

	[SerializeField]
	Texture2D tex1,tex2;

	[SerializeField]
	Transform diskBone;

	[SerializeField]
	float ressetTime = 7;

	[SerializeField]
	float diskBoneRotSpssd = 5;

	void OnCollisionEnter(Collision collision)
	{
		parent.renderer.material.mainTexture  = tex2;
		if(light)
		{
			light.enabled = true;
		}
		// Each collision schedules its own Resset, so the earliest hit decides when the first
		// restore happens.
		Invoke("Resset",ressetTime);
	}

	void Resset()
	{
		parent.renderer.material.mainTexture  = tex1;
		if(light)
		{
			light.enabled = false;
		}
	}

	void Update () 
	{
		diskBone.RotateAroundLocal(-Vector3.up,diskBoneRotSpssd*Time.deltaTime);
	}
}
