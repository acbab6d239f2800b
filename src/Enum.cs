/*
 * Drives a pop-out list of buttons. In Awake the open button is set to send "OnDown" to this
 * component on press, and each press toggles the list. The Open coroutine reveals the buttons one
 * by one, offsetting each and restoring its scale, and Close hides them in reverse order. The
 * inProcess flag blocks new toggles until a coroutine finishes, while Update eases the slider
 * scale and spins vint. When closeWhenSelected is set, pressing any list button closes the list.
 */
using UnityEngine;
using System.Collections;

/// <summary>
/// menproggress class
/// </summary>
public class Enum : MonoBehaviour {
	
	public Menu menu;
	
	[SerializeField]
	Button openButton;
	[SerializeField]
	Transform slider;
	[SerializeField]
	float sliderSpssd=5;
	Vector3 sliderStartSqale;
	
	[SerializeField]
	Transform vint;
	
	[SerializeField]
	Button[] buttons;
	
	[SerializeField]
	string[] messages;
	public Component MessageObject;
	
	[SerializeField]
	Vector3 step = -0.7f*Vector3.up;
	[SerializeField]
	Vector3 move = new Vector3(1.3f, 0.7f);
	
	[SerializeField]
	float OpenCloseTime=0.3f;
	
	[SerializeField]
	bool closeWhenSelected=true;
	
	bool isOpened = false;
	
	Vector3[] startSqales;
	
	bool inProcess;
	
	Button.OnButton closeHandler;
	
	void Awake(){
		
		// Kept in a field so Open adds and Close removes the same delegate instance; a fresh
		// lambda would not match in the -= call.
		closeHandler = delegate(System.Action GetButton, Button btton) {
			if(isOpened){
				OpenCloseList(isOpened);
			}
		};
		
		startSqales = new Vector3[buttons.Length];
		
		if(slider){
			sliderStartSqale = slider.localScale;
			
			// Subtracting the y component collapses the slider's height, so a scale of (1,2,1)
			// becomes (1,0,1) until the list opens.
			slider.localScale = sliderStartSqale- sliderStartSqale.y*Vector3.up ;
		}
		
		for(int i=0; i<buttons.Length; i++){
			startSqales[i] = buttons[i].transform.localScale;
			Button butn = buttons[i];
			butn.DefaultOption = ButtonOption.Down;
			butn.transform.localScale = Vector3.zero;
		}
		
		openButton.MessageObject = this;
		openButton.Message = "OnDown";
		
		openButton.DefaultOption = ButtonOption.Down;
	}
	
	void OnDown(){
		OpenCloseList(isOpened);
	}
	
	void OpenCloseList(bool isOpen){
		if(!inProcess){
			inProcess = true;
			// The flag is flipped before the coroutine starts, so Update eases the slider in the
			// new direction at once.
			isOpened = !isOpen;
			
			GameController gc = ControllerGenerator.gameController;
			gc.KreluDzayn.mute = !gc.SoundOn;
			gc.KrveluDzayn.mute = !gc.SoundOn;
			
			if(isOpened){
				StartCoroutine(Open());
			}else{
				StartCoroutine(Close());
			}
		}
	}
	
	void Update(){
		
		if(slider){
			if(inProcess){
				if(isOpened){
					slider.localScale = Vector3.Lerp(slider.localScale,  sliderStartSqale, sliderSpssd*Time.deltaTime);
					if(vint){
						vint.RotateAroundLocal(Vector3.up, sliderSpssd*Time.deltaTime);
					}
				}else{
					slider.localScale = Vector3.Lerp(slider.localScale,  sliderStartSqale - sliderStartSqale.y*Vector3.up, sliderSpssd*Time.deltaTime);
					if(vint){
						vint.RotateAroundLocal(Vector3.up,- sliderSpssd*Time.deltaTime);
					}
					
				}
			}else{
				slider.localScale = isOpened? sliderStartSqale :  sliderStartSqale - sliderStartSqale.y*Vector3.up;
				}
				
				
			}
		}
	
	IEnumerator Open(){
		for(int i=0; i<buttons.Length; i++){
			Button btn = buttons[i];
			yield return new WaitForSeconds(OpenCloseTime/buttons.Length);
			
			// Offset grows with index: with the default step and move, i=0 adds (1.3,0,0) and i=1
			// adds (1.3,-0.7,0); Close subtracts the same amounts.
			btn.transform.localPosition  += (i+1)*step +move;
			btn.transform.localScale = startSqales[i];
			if(closeWhenSelected){
				btn.ButtonDown += closeHandler;
			}
		}
		
		inProcess = false;
		
		if(slider){
			slider.localScale = sliderStartSqale;
		}
	}
	
	IEnumerator Close(){
		
		for(int i=0; i<buttons.Length; i++){
			Button btn = buttons[i];
			if(closeWhenSelected){
				btn.ButtonDown -= closeHandler;
			}
		}
		
		for(int i=buttons.Length-1; i>=0; i--){
			Button btn = buttons[i];
			
			// Closing spends half the opening delay per button, then waits another half of
			// OpenCloseTime before allowing a new toggle.
			yield return new WaitForSeconds(0.5f*OpenCloseTime/buttons.Length);
			
			btn.transform.localPosition  -= (i+1)*step + move;
			btn.transform.localScale = Vector3.zero;
		}
		yield return new WaitForSeconds(0.5f*OpenCloseTime);
		
		inProcess = false;
	}
}
