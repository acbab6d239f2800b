/*
 * Controls one spider from spawn to its end. SetStartPosition places it on a path while it is
 * kinematic. Update walks it to the launcher, and on arrival EnableFly parents it to ShooterPivot
 * and sets canFly so the Shooter can hold and fire it. After Fly and AddInpulse it flies as a
 * non-kinematic body with a small constant lift. Its first tagged contact either sticks it to a
 * web or passes it through a shel and destroys it. Awake builds one AudioSource per clip, muted
 * when sound is off.
 */
using UnityEngine;

public class Spider : MonoBehaviour
{   
    public float movementSpeed = 1.5f;
    public float rotationSpeed = 5.5f;
    public Animation allAnimation;
    public AudioClip[]astghiks;
    private AudioSource[] Astghiks;
    public AudioClip astghik;
    private AudioSource Astghik;   
    public AudioClip pautinainKpneluDzayn;
    private AudioSource PautinainKpneluDzayn;
    public AudioClip[]kpneluDzayn;
    private AudioSource[] KpneluDzayn;
    public Transform Stars_Rotate;
    private Transform stars_Rotate;
    public AudioClip qaylel;
    private AudioSource Qaylel;
    public AudioClip[]trneluDzayn;
    [System.NonSerialized]
    public AudioSource[] TrneluDzayn;
    public AudioClip rezinQashel;
    [System.NonSerialized]
    public AudioSource RezinQashel;
    public AudioClip enkneluDzayn;
    private AudioSource EnkneluDzayn;
    private Vector3 startPosition;
    private Quaternion startRotation;
    private float _distance = 0.05f;
    [SerializeField]
    private float flyAngle = 0.1f;
    [SerializeField]
    private float impulseK = 1.5f;
    public bool canFly;
    public bool oneTimeFlying;
    public Transform trackPrefab;
    public Transform track;
    public Transform path;
    public Shooter shooter;
    [SerializeField]
    private bool rotate = true;
    public static bool CanRessetOnClick = false;
    private float shooterFrecuency;
    private Vector3 inpulse;
    private bool isGoThrough;
    private bool isKeep;
    public Collider _collider;
    [SerializeField]
    private LayerMask mask;
    private LayerMask ignoreMask;
    private bool fly;
    [SerializeField]
    private float verticalAnge;
    private bool onCollision;
    private bool isCheckWall;
    public float[] Sqales;
    private bool isEnd;
    [System.NonSerialized]
    public bool canInstanceRotateStar;

    void Awake() {
        allAnimation.Play("Take 001");
        ignoreMask = ~mask;
        SetAudios(ref Astghiks, astghiks);
        SetAudio(ref Astghik, astghik);
        SetAudio(ref PautinainKpneluDzayn, pautinainKpneluDzayn);
        SetAudio(ref Qaylel, qaylel);
        SetAudios(ref KpneluDzayn, kpneluDzayn);
        SetAudios(ref TrneluDzayn, trneluDzayn);
        SetAudio(ref RezinQashel, rezinQashel);
        SetAudio(ref EnkneluDzayn, enkneluDzayn);
    }

    /// <summary>
    /// Each call adds a new AudioSource component, so every clip has its own source and can overlap
    /// with the others.
    /// </summary>
    void SetAudio(ref AudioSource sours, AudioClip sousrClip) {
        sours = gameObject.AddComponent<AudioSource>();
        sours.clip = sousrClip;
        sours.volume = 1;
        sours.mute = !ControllerGenerator.gameController.SoundOn;
    }

    void SetAudios(ref AudioSource[] sours, AudioClip[] sousrClip) {
        sours = new AudioSource[sousrClip.Length];
        for (int i = 0; i < sours.Length; i++) {
            SetAudio(ref sours[i], sousrClip[i]);
        }
    }

    void Start() {
        shooterFrecuency = 0;
        // Sqales is indexed by level number minus one, so level 1 uses Sqales[0].
        transform.localScale = Sqales[ControllerGenerator.gameController.leveleNumber - 1] * transform.localScale;
        print("leveleNumber = " + (ControllerGenerator.gameController.leveleNumber - 1).ToString());
    }

    public void FastStart() {
        // A click during the walk snaps the spider onto the launcher. Update then measures a
        // distance of 0 and calls EnableFly in the same frame.
        if (!ControllerGenerator.gameController.isPaused && !oneTimeFlying && !canFly && shooter && rigidbody.isKinematic) {
            transform.position = shooter.transform.position;
            transform.rotation = shooter.transform.rotation;
        }
    }

    void Update() {
        if (Input.GetMouseButtonDown(0) && ControllerGenerator.gameController.isMouseControll) {
            FastStart();
        }
        // The walk runs only before launch: the spider has not yet flown, cannot yet be held, and
        // is still kinematic.
        if (!ControllerGenerator.gameController.isPaused && !oneTimeFlying && !canFly && shooter && rigidbody.isKinematic) {
            float distance = Vector3.Distance(transform.position, shooter.transform.position);
            transform.position = Vector3.Lerp(transform.position, shooter.transform.position, movementSpeed * Time.deltaTime);
            // Below 0.025 units the launcher is pinned at its spawn position and the rotation is
            // eased to match. Below 0.005 units the spider becomes holdable.
            if (distance < 0.025) {
                Qaylel.Stop();
                shooter.transform.position = startPosition;
                transform.rotation = Quaternion.Lerp(transform.rotation, shooter.transform.rotation, 10 * movementSpeed * Time.deltaTime);
                if (distance < 0.005f) {
                    EnableFly();
                }
            } else {
                if (!Qaylel.isPlaying)
                    Qaylel.Play();
                if (rotate)
                    transform.RotateAroundLocal(transform.up, rotationSpeed * Time.deltaTime);

                // While the spider walks, the launcher bobs by at most 0.002 units around its
                // spawn position.
                shooterFrecuency = 0.002f * Mathf.Sin(10 * movementSpeed * Time.time);
                shooter.transform.position = startPosition + shooterFrecuency * Vector3.up;
            }
        } else if (!rigidbody.isKinematic) {
            // After launch, an upward force of flyAngle is added each frame. Once a wall was hit,
            // EnkneluDzayn plays while the speed exceeds 0.1.
            rigidbody.AddForce(flyAngle * Vector3.up);
            if (isCheckWall) {
                if (rigidbody.velocity.magnitude > 0.1f) {
                    if (!EnkneluDzayn.isPlaying)
                        EnkneluDzayn.Play();
                } else {
                    EnkneluDzayn.Stop();
                }
            }
        }
        if (stars_Rotate)
            stars_Rotate.position = transform.position + 0.02f * Vector3.up;
    }
    void OnDestroy() {
        if (stars_Rotate) {
            Destroy(stars_Rotate.gameObject);
        }
    }
    #region function

    public void EnableFly() {
        Qaylel.Stop();
        allAnimation.Stop("Take 001");
        // Parenting to ShooterPivot makes the spider follow the aim rotation, and
        // Shooter.ShootUpdate keeps it on the launcher while isCheck holds.
        transform.parent = shooter.ShooterPivot;
        print("EnableFly");
        canFly = true;
        shooter.transform.position = startPosition;
        transform.rotation = shooter.transform.rotation;
    }

    public void Fly() {
        fly = true;
        // Turns the spider so its forward becomes its old -up, with its old -forward as the new
        // up.
        transform.LookAt(transform.position - transform.up, -transform.forward);
        PlayFlyAnimation();
    }

    public void SetStartPosition() {
        // The launcher pose at spawn becomes the spider's start pose, which Update uses to re-pin
        // the launcher.
        startPosition =  shooter.transform.position;
        startRotation = shooter.transform.rotation;
        rigidbody.isKinematic = true;
        transform.position = path.position;
        transform.rotation = path.rotation;
    }

    public bool inStartPositions {
        get {
            // Unity's == on Vector3 and Quaternion tolerates tiny differences, so this is an
            // approximate match.
            return transform.position == startPosition && transform.rotation == startRotation;
        }
    }

    private void PlayFlyAnimation() {
    }

    private void StopFlyAnimation() {
    }

    private void OnCollision() {
        Ray direction=new Ray(transform.position,-transform.forward);
        Ray direction1=new Ray(transform.position,transform.forward);
        RaycastHit hit;
        if (Physics.Raycast(direction,out hit,_distance,ignoreMask)|| Physics.Raycast(direction1,out hit,_distance,ignoreMask)) {
            onCollision = true;
            if(hit.collider.gameObject.tag=="SpidersShel" && !isGoThrough ){
                print ("SpidersShel");
                isKeep=true;
                GoThrough(hit.collider.gameObject);
            }else if(hit.collider.gameObject.tag=="SpidersWeb" && !isKeep){
                print ("SpidersWeb");
                isGoThrough=true;
                KeepOnWall(hit.collider.transform);   
            }
        }
    }
    void OnCollisionEnter(Collision collision) {
        if (!isEnd) {

            // The branches are tried in order. Once canInstanceRotateStar is set, any contact off
            // the Web layer takes the first branch even if it is tagged. Both tagged branches set
            // isEnd, so at most one of them ever runs.
            if (collision.gameObject.layer!=LayerMask.NameToLayer("Web") && canInstanceRotateStar) {
                print ("Instantiate= "+collision.gameObject.name);
                isCheckWall=true;
                // Only one star effect exists per spider, and OnDestroy removes it.
                if(!stars_Rotate)
                    stars_Rotate=Instantiate(Stars_Rotate) as Transform;
                KpneluDzayn[Random.Range(0, KpneluDzayn.Length)].Play();
                
            }else if(collision.gameObject.tag=="SpidersShel" && !isGoThrough){
                isEnd=true;
                print ("SpidersShel");
                isKeep=true;
                GoThrough(collision.gameObject);
            }else if(collision.gameObject.tag=="SpidersWeb" && !isKeep){
                isEnd=true;
                print ("SpidersWeb");
                isGoThrough=true;
                KeepOnWall(collision.transform);   
            }
        }
    }

    private void KeepOnWall(Transform hitTransform) {
        print ("KeepOnWall");
            PautinainKpneluDzayn.Play();
            Destroy(_collider);
            StopFlyAnimation();
            // Becoming kinematic and parented to the web fixes the spider on it, so the flight
            // branch in Update stops.
            rigidbody.isKinematic = true;
            transform.parent = hitTransform;
    }

    private void GoThrough(GameObject shel) {
        Destroy(_collider);
        // The hit object receives OnGoThrough by SendMessage. CalculateScore.star then chooses
        // between a random clip from Astghiks and the single Astghik clip.
        shel.SendMessage("OnGoThrough");
        int index;
        CalculateScore calculateScore = shel.GetComponent<CalculateScore>();
        if (calculateScore.star) {
            index = Random.Range(0, Astghiks.Length);
            Astghiks[index].Play();
        } else {
            Astghik.Play();
        }
        // The spider is destroyed one second later, with its track detached first so the trail
        // stays.
        Invoke("DestroyGameObject", 1);
    }
    void DestroyGameObject() {
        if (track)
            track.parent = ControllerGenerator.gameController.transform;
        Destroy(gameObject);
    }

    public void AddInpulse(Vector3 inpulse) {
        // The impulse keeps the given magnitude times impulseK but is tilted up by verticalAnge. A
        // launch of 0.3 with impulseK 1.5 pushes with 0.45 in that tilted direction.
        this.inpulse = impulseK * inpulse.magnitude * (inpulse + verticalAnge * Vector3.up).normalized;
        rigidbody.AddForce(this.inpulse, ForceMode.Impulse);
        if (trackPrefab) {
            // A fresh track instance is attached at the spider's origin with no local rotation.
            track = Instantiate(trackPrefab) as Transform;
            track.parent = this.transform;
            track.localPosition = Vector3.zero;
            track.localRotation = Quaternion.identity;
        }
    }
    #endregion
}
