/*
 * Pulses the x and y scale by sampling the curve at |sin(time)|/2, which stays between 0 and 0.5;
 * z keeps its starting value.
 */
using UnityEngine;

public class LerpSize : MonoBehaviour {
    public AnimationCurve curve = new AnimationCurve();

    private Vector3 size;

    void Start() {
        size = transform.localScale;
    }

    void Update() {
        transform.localScale = new Vector3(size.x * curve.Evaluate(Mathf.Abs(Mathf.Sin(Time.time) / 2)), size.y * curve.Evaluate(Mathf.Abs(Mathf.Sin(Time.time) / 2)), size.z);
    }
}
