/*
 * Draws a thin white two-point line each frame between two assigned transforms, using the
 * LineRenderer required on the same object.
 */
using UnityEngine;
[RequireComponent(typeof(LineRenderer))]
public class DrawingLine : MonoBehaviour {
    [SerializeField]
    private Transform tranForm;
    [SerializeField]
    private Transform tranTo;

    private LineRenderer _lineRender;
    private void Start() {
        _lineRender= GetComponent<LineRenderer>();
        _lineRender.startWidth=0.08f;
        _lineRender.endWidth= 0.08f;
        _lineRender.startColor=Color.white;
        _lineRender.endColor=Color.white;

    }
    private void Update() {
        // Unity's object bool check skips the update while either end is unassigned or destroyed;
        // point 0 follows tranTo and point 1 follows tranForm.
        if (tranForm && tranTo) {
            _lineRender.SetPosition(0, tranTo.position);
            _lineRender.SetPosition(1, tranForm.position);
        }
    }
}
