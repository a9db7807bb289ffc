/*
 * Once Trigger is called, scales x and y by the curve sampled at the time since the trigger, while
 * z keeps its starting scale.
 */
using UnityEngine;

public class BounceOnce : MonoBehaviour {

    public AnimationCurve curve = new AnimationCurve();

    private Vector3 size;
    private float time;

    private bool run;

    void Start() {
        size = transform.localScale;
    }

    void Update() {
        if (run) {
            time += Time.deltaTime;
            transform.localScale = new Vector3(size.x * curve.Evaluate(time), size.y * curve.Evaluate(time), size.z);
        }
    }

    public void Trigger() {
        run = true;
    }
}
