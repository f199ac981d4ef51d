using UnityEngine;

/// <summary>
/// Has no behaviour; it serves as a marker component.
/// </summary>
public class Thecheckpoint : MonoBehaviour {
    // Start is called before the first frame update
    void Start() {
        
    }

    // Update is called once per frame
    void Update() {
        
    }
}
