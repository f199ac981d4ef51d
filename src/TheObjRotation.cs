/*
 * Spins tranObjRotation around z at fSpeed degrees per second. The speed can be scaled by a random
 * 0.8 to 1.2 and negated to turn clockwise.
 */
using UnityEngine;

public class TheObjRotation : MonoBehaviour
{
    public Transform tranObjRotation;

    /// <summary>
    /// Tốc độ hồi chiêu
    /// </summary>
    public float fSpeed;

    /// <summary>
    /// Random tốc độ quay
    /// </summary>
    public bool bRandomSpeed;

    public bool bRotatoToRight;

    void Start()
    {
        if (bRandomSpeed)
        {
            fSpeed *= Random.Range(0.8f, 1.2f);
        }

        if (bRotatoToRight)
        {
            fSpeed = -fSpeed;
        }
    }

    void Update() => Rotate();
    private Vector3 _euler = new Vector3(0, 0, 0);

    private void Rotate()
    {
        // The angle is kept in _euler, so any other rotation set on the transform is overwritten
        // every frame.
        _euler.z += Time.deltaTime * fSpeed;
        tranObjRotation.eulerAngles = _euler;
    }
}
