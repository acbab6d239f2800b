/*
 * Turns mouse input into the pull-back of the Shooter and shows where the shot would land. A press
 * calls Take, which sets shooter.isCheck when the cursor ray hits a grab layer near the camera.
 * While the button is held, Animate drags the shooter toward the cursor hit, aims ShooterPivot
 * against the pull and clamps its yaw, then ShowChecker places a marker sphere at a predicted
 * height. Shooter.ShootUp later clears isCheck on release. Awake registers this controller and its
 * camera with ControllerGenerator.gameController and spawns the marker sphere.
 */
using UnityEngine;

public class RopeController : MonoBehaviour {
	public Camera mainCamera;
	public LayerMask ropIgnore;
	public LayerMask ropeTake;
	
	public Shooter shooter;
	public Transform ShooterPivot;
	private Vector3 startPosition;
	private float timeRepeat;
    private LayerMask _ropIgnore;
    private LayerMask _ropeTake;
    private LayerMask _spiderWeb;
    private GameObject checkSphere;
    public float ropeCheckDistance = 1;
    public float maxVerticalDisplacement = 0.025f;
    public float maxHorizontalRotation = 10;
    public float forceChangeSpeed = 10;
	private float g=9.8f;
    private bool eventIsAdded;
	void Awake ()  {	
		// The masks are inverted once, so each raycast below hits every layer except those named
		// in the serialized mask.
		_ropIgnore= ~ropIgnore;
		_ropeTake=~ropeTake;
		_spiderWeb=~ControllerGenerator.gameController.spiderWeb;
        checkSphere = Instantiate(ControllerGenerator.gameController.checkSphere) as GameObject;
		
		ControllerGenerator.gameController.ropeController = this;
        ControllerGenerator.gameController.ropFrontCamera =mainCamera;
	}

    // Use this for initialization
    void Start () {        
        // g holds the gravity magnitude used by the landing prediction.
        g = -Physics.gravity.y;
        startPosition = shooter.transform.position;
	}

	// Update is called once per frame
	void Update () {		
		if (shooter) {
            RopeControll();
		}
	}

	public void Take(Vector3 mousePosition){
        if (!ControllerGenerator.gameController.isPaused) {
            if (!shooter.isCheck && shooter.spider && shooter.spider.canFly && shooter.spider.rigidbody.isKinematic) {
                RaycastHit hit;
                mainCamera.transform.parent = transform;
                mainCamera.fieldOfView = Camera.mainCamera.fieldOfView;
                if (checkRope(out hit, _ropeTake, mousePosition)) {
                    shooter.spider.RezinQashel.Play();
                    timeRepeat = 0;
                    shooter.isCheck = true;
                    Spider spider = shooter.spider;
                    spider.rigidbody.isKinematic = true;
                    Vector3 setPosition = hit.point - startPosition;
                    // timeRepeat was just set to 0, so Sin gives 0 and the shooter stays at
                    // startPosition; the grab only arms the pull.
                    shooter.transform.position = startPosition + Mathf.Abs(Mathf.Sin(timeRepeat)) * setPosition;
                }
            }
        }
	}

	public void Animate(Vector3 mousePosition){
        if (!ControllerGenerator.gameController.isPaused) {
            if (shooter.isCheck && shooter.spider && shooter.spider.canFly) {
                RaycastHit hit1;
                if (checkRope(out hit1, _ropIgnore, mousePosition)) {

                    Vector3 setPosition = hit1.point - startPosition;
                    shooter.transform.position = Vector3.Lerp(shooter.transform.position, startPosition + setPosition, 5 * Time.deltaTime);
                    Debug.DrawRay(shooter.transform.position, -(shooter.transform.position - startPosition).normalized, Color.red);
                    // The pivot faces away from the pull offset, with the vertical part limited to
                    // plus or minus maxVerticalDisplacement. The yaw is then held between
                    // 90-maxHorizontalRotation and 90+maxHorizontalRotation, which is 80 to 100
                    // degrees by default.
                    ShooterPivot.LookAt(ShooterPivot.transform.position - (new Vector3(setPosition.x, Mathf.Clamp(setPosition.y, -maxVerticalDisplacement, maxVerticalDisplacement), setPosition.z)).normalized);
                    Vector3 vec3 = ShooterPivot.localRotation.eulerAngles;
                    if (ShooterPivot.localRotation.eulerAngles.y < 90 - maxHorizontalRotation)
                        ShooterPivot.localRotation = Quaternion.Euler(vec3.x, 90 - maxHorizontalRotation, vec3.z);
                    else if (ShooterPivot.localRotation.eulerAngles.y > 90 + maxHorizontalRotation)
                        ShooterPivot.localRotation = Quaternion.Euler(vec3.x, 90 + maxHorizontalRotation, vec3.z);
                    // The landing marker shows only while Table.tryCount is above zero, and
                    // ShootUp sets it to 0.
                    if (Table.tryCount > 0)
                        ShowChecker();
                    else
                        CheckSetDisable(checkSphere, false);
                } else {
                    CheckSetDisable(checkSphere, false);
                }
            } else {
                CheckSetDisable(checkSphere, false);
            }
        }
	}

	void CheckSetDisable(GameObject _checkSphere,bool enable){
		_checkSphere.transform.GetChild(0).renderer.enabled=enable;
		if(!enable){
			// Hiding also parks the sphere at (1000, 1000, 1000).
			_checkSphere.transform.position=1000*Vector3.one;
		}
	}

	void ShowChecker(){	
		RaycastHit hit;
		Vector3 start=shooter.transform.position;
		Ray direction=new Ray(shooter.transform.position,-(shooter.transform.position-startPosition).normalized);
		if(Physics.Raycast(direction,out hit,300,_spiderWeb)){
			Vector3 endWeb=hit.point;
			print(hit.collider.name);
			// H1 is the height of startPosition above the shooter and XY2 the horizontal part of
			// the pull. HX is the distance to the hit scaled by XY2/XY1, and Vy is the projectile
			// height HX*(H1/XY2) - g*HX²/(2*Vx2²) at that distance. Because HX2 = XE - Vy, the
			// marker ends at the hit's x and z with y = start.y + Vy.
			float H1=startPosition.y-start.y;
			float XY1=Vector3.Distance(startPosition,start);
			float XE=endWeb.y-start.y;
			float XY2=Mathf.Sqrt(Mathf.Pow(XY1,2)-Mathf.Pow(H1,2));
			float XX2=Vector3.Distance(endWeb,start);
			float HX =XX2*(XY2/XY1);
			float Vx=shooter.calcImpulse/shooter.spider.rigidbody.mass;
			float Vx2=(Vx*(XY2/XY1));
			float Vy=HX*(H1/XY2)-.5f*g*(Mathf.Pow(HX,2)/Mathf.Pow(Vx2,2));
			float HX2=XE-Vy;
			print(endWeb);
			print("H2 "+HX2);
			Vector3 position = endWeb- HX2*Vector3.up;
			// A zero-length pull makes XY1 zero and the ratios NaN, so the marker keeps its last
			// position.
			if(!float.IsNaN(position.x) && !float.IsNaN(position.y) && !float.IsNaN(position.z)){
				checkSphere.transform.position =position;	
			}
			checkSphere.transform.LookAt(mainCamera.transform.position);
			CheckSetDisable(checkSphere,true);
		}else{
			CheckSetDisable(checkSphere,false);
		}
	}

	void RopeControll () {		
		if(Input.GetMouseButtonDown(0) && ControllerGenerator.gameController.isMouseControll){
			Take(Input.mousePosition);
		}
		if(Input.GetMouseButton(0) && ControllerGenerator.gameController.isMouseControll){
			Animate(Input.mousePosition);
		}
	}

	bool checkRope(out RaycastHit ropeHit,LayerMask mask, Vector3 mousePosition){
		bool value=false;
		Vector3 pos= mousePosition;
		Ray ray=mainCamera.ScreenPointToRay(new Vector3(pos.x,pos.y,0));
		if(Physics.Raycast(ray,out ropeHit,ropeCheckDistance,mask)){
			value=true;
		}	
		return value;
	}
}
