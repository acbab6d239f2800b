/*
 * Runs the launcher that flings each spider in turn. CreateSpider spawns spiders[spiderNumber] on
 * one of two paths. On mouse release, ShootUp fires the held spider along the reverse of the pull,
 * and ShootUpdate swings the launcher back with a damped oscillation. calcImpulse tracks the
 * launch strength for the aim marker. A reset, from a click or five seconds after a shot, spawns
 * the next spider or ends the level once every prefab is spent.
 */
using UnityEngine;
using System.Collections;

public class Shooter : MonoBehaviour
{    
    [System.NonSerialized]
    public float calcImpulse;
    [System.NonSerialized]
    public bool isCheck;
    [System.NonSerialized]
    public Spider spider;
    public Spider[] spiders;
    public Transform[] paths;
    private int spiderNumber;
    private float speed;
    public float impulse;    
    private float displacement;
    [System.NonSerialized]
    public Vector3 startPosition;
    private Vector3 shootPosition;
    private Vector3 endPosition;
    public float maxSpeed = 0.5f;
    public float damping = 0.7f;
    public float frequency = 10;
    public float maxDisplacement = 0.5f;
    [SerializeField]
    private float force = 10;
    [SerializeField]
    private float angle = 30;
    private Vector3 shootLookAt;
    private Vector3 velocity = Vector3.zero;
    public Transform ShooterPivot;
    private Quaternion ShooterPivotSR;
    public Camera mainCamera;
    private float mouseCentrePosition;
    [SerializeField]
    private float canRessetOnClickTime = 1.1f;

    void Start() {
        ControllerGenerator.gameController.shooter = this;
        startPosition = transform.position;
        ShooterPivotSR = ShooterPivot.rotation;
        mainCamera = Camera.mainCamera;
        CreateSpider();
    }

    void Update() {
        if (!ControllerGenerator.gameController.isPaused) {
            if (Input.GetMouseButtonUp(0) && ControllerGenerator.gameController.isMouseControll) {
                ShootUp();
            }
            if (spider) {
                ShootUpdate();
            }
            if (Input.GetMouseButtonDown(0) && ControllerGenerator.gameController.isMouseControll) {
                Reset();
            }
        }
    }

    #region function
    public void ShootUp() {
        if (!ControllerGenerator.gameController.isPaused && isCheck && spider && spider.canFly) {
            Table.tryCount = 0;
            spider.TrneluDzayn[Random.Range(0, spider.TrneluDzayn.Length)].Play();
            spider.RezinQashel.Stop();
            // Clicks can reset the shot only after canRessetOnClickTime; GetReset makes the same
            // reset after 5 seconds.
            Invoke("GetCanRessetOnClick", canRessetOnClickTime);
            spiderNumber++;
            spider.canFly = false;
            spider.oneTimeFlying = true;
            isCheck = false;
            spider.Fly();
            spider.rigidbody.isKinematic = false;
            shootPosition = transform.position;
            // side is 1 when startPosition is level with or above the release point and -1
            // otherwise, which sets the sign of the bias. With angle 30 the bias is 30/180, about
            // 0.17 units before normalizing.
            int side = Vector3.Dot(startPosition - shootPosition, Vector3.up) >= 0 ? 1 : -1;
            shootLookAt = (startPosition - shootPosition + angle * side / 180 * Vector3.up).normalized;            
            Invoke("GetReset", 5);
            StartCoroutine(InstanceRotateStars(spider));
            displacement = Vector3.Distance(startPosition, shootPosition);
            // For example, a pull of 0.03 with force 10 gives 0.3, while a pull of 0.1 gives 1 and
            // is clamped to maxSpeed 0.5.
            impulse = Mathf.Clamp(displacement * force, 0, maxSpeed);
            spider.AddInpulse(impulse * shootLookAt);
            endPosition = startPosition + displacement * shootLookAt;

        }
    }
    IEnumerator InstanceRotateStars(Spider s) {
        yield return new WaitForSeconds(0.5f);
        s.canInstanceRotateStar = true;
    }

    public void CancelGetReset() {        
        CancelInvoke("GetReset");
        CancelInvoke("GetCanRessetOnClick");
    }
    private void GetCanRessetOnClick() {
        Spider.CanRessetOnClick = true;
    }
    private void GetReset() {
        Reset();
    }

    #region Reset
    public void Reset() {
        // The static flag lets only one reset through per shot, which covers both a click and the
        // timed GetReset; a reset cancels the pending GetReset so it cannot reach the next shot.
        if (Spider.CanRessetOnClick) {
            Spider.CanRessetOnClick = false;
            CancelInvoke("GetReset");
            // spiderNumber was advanced in ShootUp, so this spawns the next prefab until the array
            // runs out.
            if (spiderNumber < spiders.Length)
                CreateSpider();
            else
                ReloadLevele();
        }
    }
    #endregion

    private void ReloadLevele() {
        Table table = FindObjectOfType(typeof(Table)) as Table;
        table.buttonClose.renderer.enabled = false;
        table.buttonClose.enabled = false;
        table.SendMessage("Pause");

        GameController gameController = ControllerGenerator.gameController;
        // One of two clips plays, depending on whether throughCount stays below maxThroughCount.
        if (gameController.throughCount < gameController.maxThroughCount)
            gameController.KrveluDzayn.Play();
        else
            gameController.KreluDzayn.Play();
    }

    private void CreateSpider() {
        ShooterPivot.rotation = ShooterPivotSR;
        if (spider) {
            if (spider.track) {
                // The track moves under the game controller so it is not destroyed with the
                // spider.
                spider.track.parent = ControllerGenerator.gameController.transform;
            }
            Destroy(spider.gameObject);
        }
        Debug.print(spiderNumber);
        spider = Instantiate(spiders[spiderNumber]) as Spider;
        // Range with int arguments excludes the upper bound, so index is 0 or 1 and paths needs
        // two entries.
        int index = Random.Range(0, 2);
        spider.path = paths[index];
        spider.shooter = this;
        spider.SetStartPosition();
    }

    private void ShootUpdate() {
        if (!isCheck) {
            if (impulse > 0) {
                impulse -= damping * Time.deltaTime;
                // impulse falls from at most maxSpeed to 0, so the cosine argument runs from
                // frequency*π/2 down to 0. With frequency 10 and a full impulse it starts at 5π,
                // where cos is -1, so the launcher sits near the release point. It then swings
                // through about two and a half shrinking cycles back to startPosition.
                speed = impulse * Mathf.Cos(frequency * 0.5f * (impulse / maxSpeed) * Mathf.PI);
                transform.position = startPosition + 1 / maxSpeed * speed * displacement * shootLookAt;
            } else {
                impulse = 0;
                speed = 0;
            }
        } else if (spider.canFly) {
            spider.transform.position = transform.position;
        }
        // This is the launch impulse formula applied to the current pull, so the aim marker
        // predicts the shot before release.
        calcImpulse = Mathf.Clamp(force * Vector3.Distance(startPosition, transform.position), 0, maxSpeed);
    }
    #endregion
}
