/*
 * Child trigger that turns its parent enemy around. A Ground sensor turns it on entering ground,
 * and a Hole sensor turns it on leaving ground.
 */
using UnityEngine;

public class TheEnemySensor : MonoBehaviour {
    public enum TYLE {
        Ground,
        Hole,
    }
    private TheEnemy _theEnemy;

    public TYLE eTyle;
    private void Awake() {
        // The parent must hold a TheEnemy component; it is looked up once.
        _theEnemy = transform.parent.GetComponent<TheEnemy>();
    }

    private void OnTriggerEnter2D(Collider2D other) {
        // Dead enemies ignore all sensor contacts.
        if (_theEnemy.eState==STATE.Dead) {
            return;
        }
        if (eTyle != TYLE.Ground) {
            return;
        }
        if (other.GetComponent<TheItemProperties>().eItemTyle == TheEnumDefine.ITEMS_IN_GAME.Ground) {
            _theEnemy.ChangeDirection();
        }
    }
    private void OnTriggerExit2D(Collider2D other) {
        if (_theEnemy.eState == STATE.Dead) {
            return;
        }
        if (eTyle != TYLE.Hole) {
            return;
        }
        if (other.GetComponent<TheItemProperties>().eItemTyle == TheEnumDefine.ITEMS_IN_GAME.Ground) {
            _theEnemy.ChangeDirection();
        }
    }
}
