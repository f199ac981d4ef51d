/*
 * Pulls the coin toward the gameplay character at 15 units per second, looking the character up
 * every frame.
 */
using UnityEngine;

public class TheCoin : MonoBehaviour {
    Transform tranThis;
    Transform tranCharacter;
    float fSpeed= 15f;
    void Start() {
        tranThis = transform;
    }

    
    void Update() {
        tranCharacter = Maincode_Gameplay.Instance._theCharacter.transform;
        tranThis.position = Vector3.MoveTowards(tranThis.position, tranCharacter.position, Time.deltaTime * fSpeed);
    }
}
