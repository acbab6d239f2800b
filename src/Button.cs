using UnityEngine;

/// <summary>
/// Base class for all ui buttons
/// </summary>
public abstract class Button : MonoBehaviour {
	
	/// <summary>
	/// Handlers get a no-op action as GetButton and the button that raised the event.
	/// </summary>
	public delegate void OnButton(System.Action GetButton, Button btton);
	
	/// <summary>
	/// Fire when button clicked 
	/// </summary>
	public event OnButton ButtonClick;
	/// <summary>
	/// Fire when button down
	/// </summary>
	public event OnButton ButtonDown;
	/// <summary>
	/// Fire when button up
	/// </summary>
	public event OnButton ButtonUp;
	/// <summary>
	/// Fire when button pressed(if button is keyboard, fired when key is shoot)
	/// </summary>
	public event OnButton ButtonPressed;

	public Menu menu;
	/// <summary>
	/// Unique button Name
	/// </summary>
	public string ButtonName = "New Button";
	/// <summary>
	/// A component that will receive the message
	/// </summary>
	public Component MessageObject;
	public string Message;
	/// <summary>
	/// Where will be sent a message if fire by default
	/// </summary>
	public ButtonOption DefaultOption;
	
	bool isDown=false;
	bool state;
	bool isPresset;
	
	float SqaleUp=1.1f;
	[SerializeField]
	float ClickedTime=0.1f;
	
	[SerializeField]
	Renderer ClickedObject;
	[SerializeField]
	Renderer DefaultObject;
	
	[SerializeField]
	Texture ClickedTexture;
	[SerializeField]
	Texture DefaultTexture;
	
	[SerializeField]
	public
	Texture SwitchOnTexture;
	public
	Texture SwitchOffTexture;
	
	Vector3 startSqale;
	
	[SerializeField]
	AudioSource Down;
	[SerializeField]
	AudioSource Up;
	[SerializeField]
	AudioSource Pressted;
	
	public  float SendTime =0.3f;
	
	/// <summary>
	/// Start this instance.
	/// Set startSqale
	/// checks the audiosources
	/// checks the textures
	/// </summary>
	protected void Awake(){
		// Must run before the switch textures below, which read the soundOn set here.
		GetChangeVolume();
		
		if(SwitchOnTexture && SwitchOffTexture){
			if(soundOn){
				renderer.material.mainTexture =  SwitchOnTexture;
			}else{
				renderer.material.mainTexture =  SwitchOffTexture;
			}
		}
		
		if(ButtonName == string.Empty){
			ButtonName = name;
		}
		// A DefaultTexture replaces any switch texture chosen above.
		if(DefaultTexture){
			renderer.material.mainTexture = DefaultTexture;
		}
		
		// Taken once here. The clicked look scales this by SqaleUp (1.1), and the restore sets it
		// back exactly.
		startSqale = transform.localScale;
		
		ChackSound(Down);
		ChackSound(Up);
		ChackSound(Pressted);
		
		
	}
	
	bool soundOn;
	
	/// <summary>
	/// Chack the buttoneffect(button click, button down, button up, button pressed) that fire for message
	/// </summary>
	void Update(){
		
		if(soundOn != ControllerGenerator.gameController.SoundOn) {
			GetChangeVolume();
		}
		
		// The Get* checks play sounds and set state, and several may run in one frame; PlaySound
		// skips a source that is already playing. Each send is delayed by SendTime, and the
		// IsInvoking guard allows one pending send at a time.
		if(MessageObject && Message != string.Empty)
			if(DefaultOption == ButtonOption.Down && GetButtonDown() ||
			   DefaultOption == ButtonOption.Up && GetButtonUp() ||
			   DefaultOption == ButtonOption.Pressed && GetButtonPressed() ||
			   DefaultOption == ButtonOption.Click && GetButtonClick() ){
			if(!IsInvoking("OnChack")){
				Invoke("OnChack", SendTime);
			}
		}
		
		if(ButtonClick != null && !IsInvoking("OnButtonClick") && GetButtonClick()){
			Invoke("OnButtonClick", SendTime);
		}
		
		if(ButtonDown != null && !IsInvoking("OnButtonDown") &&  GetButtonDown()){
			Invoke("OnButtonDown", SendTime);
		}
		
		if(ButtonUp != null && !IsInvoking("OnButtonUp") &&  GetButtonUp()){
			Invoke("OnButtonUp", SendTime);
		}
		
		if(ButtonPressed != null && !IsInvoking("OnButtonPressed") &&  GetButtonPressed()){
			Invoke("OnButtonPressed", SendTime);
		}
		
		// Runs after the checks above, so a release over the button is reported as a click before
		// isDown is cleared. A release anywhere clears the press.
		if(isDown && Input.GetMouseButtonUp(0) && ControllerGenerator.gameController.isMouseControll){
			isPresset = false;
			isDown = false;
			state = false;
		}
		
		// state lasts one frame. A held press keeps the clicked look until release; otherwise the
		// look flashes for ClickedTime.
		if(state){
			state=false;
			if(!isPresset){
				SetButtonState();
				if(!IsInvoking("ChangeButtonState")){
					Invoke("ChangeButtonState", ClickedTime);
				}
			}
		}
		
	}
	
	/// <summary>
	/// Gets the buttons Effects Volume
	/// </summary>
	void GetChangeVolume(){
		soundOn = ControllerGenerator.gameController.SoundOn;
		foreach(AudioSource audio in GetComponents<AudioSource>()){
			audio.mute = !ControllerGenerator.gameController.SoundOn; 
		}
	}
	
	/// <summary>
	/// when leapFinger touch in button fire that event as button on mouse under.
	/// </summary>
	public void LeapFingerDown(){
		// state is cleared by the next Update, so touches within one frame count once.
		if(!state){
			state=true;
			
			if(ButtonDown != null && !IsInvoking("OnButtonDown")){
				Invoke("OnButtonDown", SendTime);
			}
			
			if(MessageObject && Message != string.Empty)
				if(DefaultOption == ButtonOption.Down){
				if(!IsInvoking("OnChack")){
					Invoke("OnChack", SendTime);
				}
			}
			
		}
		
	}
	
	void OnButtonClick(){
		ButtonClick(()=>{;}, this);
	}
	
	void OnButtonDown(){
		ButtonDown(()=>{;}, this);
	}
	
	void OnButtonUp(){
		ButtonUp(()=>{;}, this);
	}
	void OnButtonPressed(){
		ButtonPressed(()=>{;}, this);
	}
	
	void OnChack(){
		// Unity's default SendMessage logs an error when the target has no method named Message.
		MessageObject.SendMessage(Message);
	}
	
	/// <summary>
	/// Coecks the sound.
	/// </summary>
	/// <param name='sound'>
	/// Sound.
	/// </param>
	void ChackSound(AudioSource sound){
		if(sound){
			sound.playOnAwake = false;
			sound.Stop();
			sound.loop = false;
		}
	}
	
	/// <summary>
	/// Plaies the sound.
	/// </summary>
	/// <param name='sound'>
	/// Sound.
	/// </param>
	void PlaySound(AudioSource sound){
		if(sound && !sound.isPlaying){
			sound.Play();
		}
	}
	
	/// <summary>
	/// Sets the button state.
	/// </summary>
	void SetButtonState(){
		if(DefaultObject && ClickedObject){
			DefaultObject.enabled = false;
			ClickedObject.enabled =true;
		}
		
		if(ClickedTexture){
			renderer.material.mainTexture = ClickedTexture;
		}
		
		transform.localScale = SqaleUp * startSqale;
	}
	
	/// <summary>
	/// Changes the state of the button.
	/// </summary>
	void ChangeButtonState(){
		if(DefaultObject && ClickedObject){
			DefaultObject.enabled = true;
			ClickedObject.enabled =false;
		}
		
		if(DefaultTexture){
			renderer.material.mainTexture = DefaultTexture;
		}
		
		transform.localScale = startSqale;
	}
	
	/// <summary>
	/// Gets the button click.
	/// </summary>
	/// <returns>
	/// The button click.
	/// </returns>
	bool GetButtonClick(){
		
		// The first press only arms isDown; the click is reported on a later release over the
		// button.
		if(!isDown && GetButtonDown()){
			isDown= true;
			return false;
		}
		
		if(isDown && GetButtonUp()){
			PlaySound(Up);
			return true;
		}
		
		return false;
			
	}
	
		/// <summary>
	/// CGets the button down.
	/// </summary>
	/// <returns>
	/// The button down.
	/// </returns>
	bool GetButtonDown(){
		if(Input.GetMouseButtonDown(0) && ControllerGenerator.gameController.isMouseControll && GetCheck()){
			PlaySound(Down);
			state = true;
			return true;
		}
		return false;
	}
	
	/// <summary>
	/// Gets the button up.
	/// </summary>
	/// <returns>
	/// The button up.
	/// </returns>
	bool GetButtonUp(){
		if(Input.GetMouseButtonUp(0) && ControllerGenerator.gameController.isMouseControll && GetCheck()){
			PlaySound(Up);
			state = true;
			return true;
		}
		return false;
	}
	
	/// <summary>
	/// Gets the button pressed.
	/// </summary>
	/// <returns>
	/// The button pressed.
	/// </returns>
	bool GetButtonPressed(){
		if(Input.GetMouseButton(0) && ControllerGenerator.gameController.isMouseControll && GetCheck()){
			PlaySound(Pressted);
			state = true;
			// The clicked look is set on the first held frame only. Once the mouse is released or
			// leaves the button, the restore is scheduled after ClickedTime.
			if(!isPresset){
				isPresset = true;
				
				SetButtonState();
			}
			return true;
		}else{
			if(isPresset){
				isPresset = false;
				
				if(!IsInvoking("ChangeButtonState")){
					Invoke("ChangeButtonState", ClickedTime);
				}
			}
		}
		return false;
	}
	
	
	/// <summary>
	/// Variable designed for generic function, the idea is that if the button is keyboard type block a key else button is pressed.
	/// </summary>
	/// <returns>
	/// The check.
	/// </returns>
	protected abstract bool GetCheck();
	
}
