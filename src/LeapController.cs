/*
 * Turns Leap Motion finger input, delivered through LeapInput events, into game actions. It tracks
 * one pointable at a time by id and moves a marker to its tip. A raycast from the marker press GUI
 * Buttons after a 1 s dwell, and fast finger motion takes, aims and fires the rope through the
 * GameController's shooter and ropeController. Timed steps run through Invoke: WiteAndDown for
 * presses, WaitForSomeSeconds to arm a shot, ShootWhenOutside to fire after the finger is lost. On
 * mobile, or when mouse control is set, the object destroys itself, and isConnectedMesh is shown
 * while no device is connected.
 */
using UnityEngine;

public class LeapController : MonoBehaviour
{

    public float shootTime = 5;
    public Transform leapFingerPrefab;
    public Transform leapHandPrefab;
    Vector3 fingerVelocity = Vector3.zero;
    Vector3 fingerOldVelocity = Vector3.zero;
    Vector3 fingerAcceleration = Vector3.zero;
    private Transform leapFinger;
    private Leap.Pointable fingerPointable;
    private Transform leapHand;
    public static bool shooterClick = false; 
    [SerializeField]
    private float z = 0.5f;
    [SerializeField]
    private float k = 0.1f;
    [SerializeField]
    private Vector3 delta = new Vector3(0, -100, 0);
    [SerializeField]
    private Vector3 handDelta = Vector3.zero;
    private Vector3 tipPosition = Vector3.zero;
    private Vector3 leapHandPosition = Vector3.zero;
    [SerializeField]
    private float k2 = 0.5f;
    public Shooter shtr;
    /// <summary>
    /// 0 means no finger is tracked; every handler checks this before acting.
    /// </summary>
    private int leapFingerId;
    private int leapFingerId2;
    private int leapFingerId3;
    private int leapFingerId4;
    private int leapFingerId5;
    bool exav= false;
    int fingerCount = 0;
    private int leapHandId;
    [SerializeField]
    private LayerMask guilayer;
    private LayerMask ignorLayers;
    private Button btn;

    void OnEnable () {        
        if (Application.platform == RuntimePlatform.Android || Application.platform == RuntimePlatform.IPhonePlayer) {
            isMouseControll = true;
            Destroy(gameObject);
        }
        else if (isMouseControll) {
            Destroy(gameObject);
        }
    }

    void Start () {
        ControllerGenerator.gameController.isMouseControll = isMouseControll;
        isConnectedMesh.renderer.enabled = false;
        if (!LeapInput.m_controller.IsConnected) {  
            isConnectedMesh.renderer.enabled = true;
        }
        // Raycasts hit every layer except those in guilayer.
        ignorLayers = ~guilayer;
        _ropeTake = ~ropeTake;
        LeapInput.PointableFound += LeapTouchFound;
        LeapInput.PointableUpdated += LeapTouchUpdate;
        // LeapTouchFound also runs on every update, so a new finger is adopted as soon as none is
        // tracked; OnDestroy removes the same four handlers.
        LeapInput.PointableUpdated += LeapTouchFound;
        LeapInput.PointableLost += LeapTouchLost;
    }
    void OnDestroy () {
        LeapInput.PointableFound -= LeapTouchFound;
        LeapInput.PointableUpdated -= LeapTouchUpdate;
        LeapInput.PointableUpdated -= LeapTouchFound;
        LeapInput.PointableLost -= LeapTouchLost;
    }
    public LayerMask ropeTake;
    private LayerMask _ropeTake;
    bool ropeIsTake = false;
    private Camera curentMainCamera;
    private Shooter findShooter;

    void Update () {
        // isValide is true only while a finger is both tracked and held.
        if (leapFingerId == 0 || fingerPointable == null)
            ControllerGenerator.gameController.isValide = false;
        else
            ControllerGenerator.gameController.isValide = true;

        // In help mode, a held shot is fired and the finger dropped, and LeapInput is not pumped,
        // so no finger events arrive.
        if (ControllerGenerator.gameController.inHelp) {
            if (leapFinger && ControllerGenerator.gameController.shooter && ControllerGenerator.gameController.shooter.isCheck) {
                leapFingerId = 0;
                ControllerGenerator.gameController.shooter.ShootUp();
                ControllerGenerator.gameController.shooter.isCheck = false;
                Destroy(leapFinger.gameObject);
            }
        }
        else
            LeapInput.Update();

        // change starts false, so the first connected frame hides the mesh; Start already shows it
        // when disconnected.
        bool nowMouseControll = LeapInput.m_controller.IsConnected;
        if (change != nowMouseControll) {
            change = nowMouseControll;
            if (!change) {
                isConnectedMesh.renderer.enabled = true;
                isConnectedMesh.collider.enabled = true;
            }
            else {
                isConnectedMesh.renderer.enabled = false;
                isConnectedMesh.collider.enabled = false;
            }
        }
    }
    public MeshRenderer isConnectedMesh;
    private bool change = false;

    public bool isMouseControll = false;

    Leap.Hand oldHand;
    bool outSide = false;


    /// <summary>
    /// The hand is remembered so a lost hand id can release its pointables; pointables are tried
    /// until one is adopted.
    /// </summary>
    void LeapTouchFound (Leap.Hand h) {
        oldHand = h;
        if (!ControllerGenerator.gameController.inHelp) {
            foreach (Leap.Pointable p in h.Pointables) {
                if (leapFingerId == 0)
                    LeapTouchFoundP(p);
                else
                    break;
            }
        }
    }

    void LeapTouchFound (Leap.Pointable p) {
        LeapTouchFoundP(p);
    }
    /// <summary>
    /// If the id is the remembered hand's, its pointables are released until the tracked one is
    /// cleared; otherwise the id is taken as a pointable id.
    /// </summary>
    void LeapTouchLost (int id) {
        if (oldHand != null && oldHand.Id == id) {
            foreach (Leap.Pointable p in oldHand.Pointables) {
                if (leapFingerId != 0)
                    LeapTouchLost2(p.Id);
                else
                    break;
            }
        }
        else
            LeapTouchLost2(id);
    }
    /// <summary>
    /// Adopts a pointable only when neither marker nor id is set, and cancels a pending
    /// ShootWhenOutside, so a finger regained within 0.5 s stops the automatic shot.
    /// </summary>
    void LeapTouchFoundP (Leap.Pointable p) {
        if (!ControllerGenerator.gameController.inHelp)
            if (!leapFinger && leapFingerId == 0) {
                leapFingerId = p.Id;
                fingerPointable = p;
                ropeIsTake = false;
                if (ControllerGenerator.gameController.shooter)
                    ControllerGenerator.gameController.shooter.isCheck = false;
                if (!leapFinger)
                    leapFinger = Instantiate(leapFingerPrefab) as Transform;
                leapFinger.parent = transform;
                CancelInvoke("ShootWhenOutside");
            }
    }

    private void LeapTouchLost2 (int id) {
        if (leapFinger && leapFingerId == id) {
            leapFingerId = 0;
            ropeIsTake = false;
            fingerPointable = null;
            // If the shooter was holding, a shot is scheduled 0.5 s later instead of firing at
            // once.
            if (ControllerGenerator.gameController.shooter && ControllerGenerator.gameController.gameGUICamera && ControllerGenerator.gameController.shooter.isCheck) {
                CancelInvoke("ShootWhenOutside");
                Invoke("ShootWhenOutside", 0.5f);
            }
            if (leapFinger)
                Destroy(leapFinger.gameObject);
        }
    }
    private void ShootWhenOutside () {
        // Fires only if no finger came back during the delay.
        if (leapFingerId == 0 && ControllerGenerator.gameController.gameGUICamera) {
            print("ShootWhenOutside");
            ControllerGenerator.gameController.shooter.ShootUp();
            ControllerGenerator.gameController.shooter.isCheck = false;
        }
    }
    void LeapTouchUpdate (Leap.Hand h) {
        foreach (Leap.Pointable p in h.Pointables) {
            LeapTouchUpdateP(p);
        }

    }

    void LeapTouchUpdate (Leap.Pointable p) {
        LeapTouchUpdateP(p);
    }

    /// <summary>
    /// The tip maps to delta + (x, y, z) scaled by k; with the default fields a tip at (0, 200)
    /// gives (0, 100, 0.5) × 0.1 = (0, 10, 0.05). The raycast uses the marker's previous position
    /// because the marker moves afterwards.
    /// </summary>
    void LeapTouchUpdateP (Leap.Pointable p) {
        if (leapFinger && leapFingerId == p.Id) {
            tipPosition = delta + new Vector3(p.TipPosition.x, p.TipPosition.y, z);
            Ray ray = new Ray(leapFinger.position, -leapFinger.up);
            RaycastHit info;
            if (Physics.Raycast(ray, out info, 1000, ignorLayers)) {
                btn = info.collider.gameObject.GetComponent<Button>();
                // A new visible button starts the marker animation and the 1 s press timer; the
                // button just pressed only stops the animation, so it is not pressed twice in a
                // row.
                if (btn && btn.renderer.enabled && !IsInvoking("WiteAndDown")) {
                    if (oldBtn == null || oldBtn != btn) {
                        leapFinger.GetComponent<LeapFinger>().Animate();
                        Invoke("WiteAndDown", 1f);
                    }
                    else
                        leapFinger.GetComponent<LeapFinger>().Stop();
                }
            }
            else {
                leapFinger.GetComponent<LeapFinger>().Stop();
                CancelInvoke("WiteAndDown");
                oldBtn = null;
                btn = null;

            }
            leapFinger.position = k * tipPosition;
            if (ControllerGenerator.gameController.shooter && ControllerGenerator.gameController.gameGUICamera) {
                fingerVelocity = (Leap.UnityVectorExtension.ToUnityTranslated(p.TipVelocity));
                // The "acceleration" holds the tip velocity, so both thresholds compare speed:
                // above 0.5 takes the rope and restarts the 1.5 s arming timer, and above 10 fires
                // once armed and holding.
                fingerAcceleration = fingerVelocity ;
                fingerOldVelocity = fingerVelocity;
                Vector3 pos = ControllerGenerator.gameController.gameGUICamera.WorldToScreenPoint(leapFinger.position);
                if (!ControllerGenerator.gameController.shooter.isCheck && fingerAcceleration.magnitude > 0.5f) {
                    ControllerGenerator.gameController.ropeController.Take(pos);
                    CancelInvoke("WaitForSomeSeconds");
                    CancelInvoke("ShootWhenOutside");
                   
                    Invoke("WaitForSomeSeconds", 1.5f);
                }
                else if (ropeIsTake && ControllerGenerator.gameController.shooter.isCheck && fingerAcceleration.magnitude > 10) {
                    print("Distance = " + Vector3.Distance(oldPosition, leapFinger.position));
                    ControllerGenerator.gameController.shooter.ShootUp();
                    ControllerGenerator.gameController.shooter.isCheck = false;
                    ropeIsTake = false;
                }
                // While the shooter holds, the rope follows the finger's screen position.
                if (ControllerGenerator.gameController.shooter.isCheck)
                    ControllerGenerator.gameController.ropeController.Animate(pos);
                oldPosition = leapFinger.position;
            }
        }
    }
    Vector3 oldPosition = Vector3.zero;
    /// <summary>
    /// Arms shooting for the speed check in LeapTouchUpdateP.
    /// </summary>
    private void WaitForSomeSeconds () {
        ropeIsTake = true;
        CancelInvoke("ShootWhenOutside");
    }

    Button oldBtn;
    /// <summary>
    /// After the dwell it casts again to confirm the finger is still over the same visible button,
    /// then records it in oldBtn and presses it; skipped while findShooter is set.
    /// </summary>
    private void WiteAndDown () {
        if (leapFinger && !findShooter) {
            Ray ray = new Ray(leapFinger.position, -leapFinger.up);
            RaycastHit info;
            if (Physics.Raycast(ray, out info, 1000, ignorLayers))
                if (btn && btn == info.collider.gameObject.GetComponent<Button>() && btn.renderer.enabled) {
                    oldBtn = btn;
                    btn.LeapFingerDown();
                }
        }
    }
}
