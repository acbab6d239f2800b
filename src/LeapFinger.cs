/*
 * Cycles whiteRen's shared texture through whiteTextures every 0.1 seconds after Animate, until
 * Stop returns to frame 0. While gameController.isValide is false it holds the first frame, and
 * the renderer is hidden during help.
 */
using UnityEngine;

public class LeapFinger : MonoBehaviour {
	public Texture2D[] whiteTextures;
	public Renderer whiteRen;
	[System.NonSerialized]
	public bool inProgres=false;
	int step=0;
	void Start(){
		step=0;
		inProgres=false;
		whiteRen.sharedMaterial.mainTexture = whiteTextures[0];
	}
	void Update(){
		if(ControllerGenerator.gameController.inHelp) {
			whiteRen.enabled=false;
		}else{
			whiteRen.enabled=true;
		}
	}
	public void Animate(){
		if(!IsInvoking("AnimateTextures")){
			step=0;
			InvokeRepeating ("AnimateTextures",0, 0.1f);
		}
	}
	public void Stop(){
		whiteRen.sharedMaterial.mainTexture = whiteTextures[0];
		step=0;
		CancelInvoke("AnimateTextures");
	}
	
	void AnimateTextures(){
		if(ControllerGenerator.gameController.isValide){
		whiteRen.sharedMaterial.mainTexture = whiteTextures[step];
		step +=1;
		
		// Wraps to 0 after the last texture, keeping the index within the array.
		if(step >= whiteTextures.Length) {
			step = 0;
		}
		}else{
			step =0;
			whiteRen.sharedMaterial.mainTexture = whiteTextures[step];
		}
	}
	
}
