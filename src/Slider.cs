using UnityEngine;

/// <summary>
/// Base class for ui sliders: a press on the button starts a drag, the button follows the mouse
/// along the track from startPoint to endPoint, and Value follows its place between minValue and
/// maxValue.
/// </summary>
public class Slider : MonoBehaviour {
	
	public Button button;
	public Transform startPoint;
	public Transform endPoint;
	public float minValue = 0;
	public float maxValue = 1;
	public string format = "0.00";
	
	protected bool canMove;
	
	/// <summary>
	/// The value at the button's place along the track.
	/// </summary>
	public float Value{
		get{
			return Mathf.Lerp(minValue, maxValue, Place(button.transform.position));
		}
	}
	
	protected void Awake(){
		button.MessageObject = this;
		button.Message = "OnDown";
		button.DefaultOption = ButtonOption.Down;
	}
	
	void OnDown(){
		canMove = true;
	}
	
	protected void Update(){
		// A release anywhere ends the drag.
		if(!Input.GetMouseButton(0)){
			canMove = false;
		}
		
		if(canMove){
			Vector3 track = endPoint.position - startPoint.position;
			button.transform.position = startPoint.position + Place(button.transform.position + button.menu.MouseWorldSpeed)*track;
		}
	}
	
	/// <summary>
	/// Where a point lies along the track, from 0 at startPoint to 1 at endPoint.
	/// </summary>
	float Place(Vector3 point){
		Vector3 track = endPoint.position - startPoint.position;
		return Mathf.Clamp(Vector3.Dot(point - startPoint.position, track)/Vector3.Dot(track, track), 0, 1);
	}
}
