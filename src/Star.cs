/*
 * A star faces the camera at start and grows by 1.5. An OnCheck message makes it pulse by the sine
 * of time, with negative values flipping it, and spin for animationStopTime seconds. StopAnimation
 * then restores its scale and sets the blu texture.
 */
using UnityEngine;

public class Star : MonoBehaviour {
	[SerializeField]
	private float animationSpeed = 5f;
	[SerializeField]
	private float animationStopTime = 2f;
	private Vector3 startScale;
	private bool isCheck;
	public bool oneCheck;
	public Texture2D blu;
	public Animation anim;	
	public Renderer rend;
	// Use this for initialization
	void Start () {
        transform.LookAt(Camera.main.transform.position, Vector3.up);
        transform.localScale = 1.5f * transform.localScale;
		startScale=transform.localScale;
	}

	void OnCheck(){
		isCheck=true;
		Invoke("StopAnimation",animationStopTime);
	}

	void StopAnimation(){
		isCheck=false;
		transform.localScale=startScale;
		rend.material.mainTexture=blu;
	}
	// Update is called once per frame
	void Update () {
		if(isCheck){
			transform.localScale = Mathf.Sin(animationSpeed*Time.time)*startScale;
			transform.RotateAroundLocal(transform.forward , 0.1f*animationSpeed*Time.deltaTime);
		}
	}
}
