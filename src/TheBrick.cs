/*
 * Brick that reports whether head or bullet hits may break it. When broken, it may pop out an
 * item, plays a broken-brick effect and destroys its parent object.
 */
using UnityEngine;

public class TheBrick : MonoBehaviour {
    [SerializeField]
    private bool bCanBeDestroyByHead;
    [SerializeField]
    private bool bCanBeDestroyByBullet;
    public bool CanBeDestroyByHead() {
        return bCanBeDestroyByHead;
    }
    public bool CanBeDestroyByBullet() {
        return bCanBeDestroyByBullet;
    }
    public void DestroyThis() {
        
        // The item manager picks from the normal-brick gift list; a null result means no item, but
        // the brick still breaks.
        GameObject objShow = TheItemsManager.Instance.CallGiftFromBrick(ThePoolingManager.Instance.LIST_GIFT_GAMEOBJECT_FOR_BRICK_NOMAL);
        if (objShow  !=null) {
            objShow = Instantiate(objShow, this.transform.position + new Vector3(0, 1.3f, 0), Quaternion.identity);
            if (objShow.GetComponent<Rigidbody2D>()) {
                objShow.GetComponent<Rigidbody2D>().velocity = Vector3.zero;
                // After the reset, the item gets a random horizontal speed from the float range -3
                // to 3 and an upward speed of 5.
                objShow.GetComponent<Rigidbody2D>().velocity += new Vector2(Random.Range(-3f,3f), 5);
            }
        }
        ThePoolingManager.Instance.GetEffect(EFFECT_TYLE.BrockenBrick, this.transform.position);
        // Destroying the parent removes the whole brick object, not only this child.
        Destroy(transform.parent.gameObject);
    }
}
