/*
 * Drives a skinned rope mesh. At start it gathers the children of ropeGroup as joints and records
 * their rest spacing. Each frame it hands nodes, joints, spacing and the flags to
 * AnimationSpline.AnimationRope and keeps the length it returns.
 */
using UnityEngine;

public class Rope : MonoBehaviour
{
    public Transform[] nodes;
    public Transform ropeGroup;
    public int chainsOrient = -1;
    public bool smooth;
    private Transform[] joints;
    private SplineKeyframe[] chainKeys;
    private AnimationSpline ropeCurve;
    private float ropeLength;
    public Transform parent;
    public bool keepDistance;
    public bool close;
    public bool fixTwoSides;
    public float[] distances; 
    public SkinnedMeshRenderer  meshRenderer;
    
    void Awake() {
    }

    void Start() {
        ropeCurve = new AnimationSpline();     
        int childCount = ropeGroup.childCount;
        joints = new Transform[childCount];
        distances = new float[childCount];
        for (int i = 0; i < childCount; i++) {
            joints[i] = ropeGroup.GetChild(i);
        }
        
        // Entry i holds the gap from joint i-1 to joint i; entry 0 has no predecessor, so it
        // copies the first gap and distances[0] equals distances[1].
        for (int i = 0; i < childCount; i++) {
            if (i == 0) {
                distances[i] = Vector3.Distance(joints[i].position, joints[i + 1].position);
            } else {
                distances[i] = Vector3.Distance(joints[i - 1].position, joints[i].position);
            }
        }
        AnimationRope();
    }

    void Update() {
        AnimationRope();
    }

    void AnimationRope() { 
        ropeLength = ropeCurve.AnimationRope(parent, meshRenderer.sharedMesh, nodes, joints,smooth, keepDistance, close, fixTwoSides,distances, chainsOrient);
    }
}
