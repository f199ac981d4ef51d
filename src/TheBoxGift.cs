/*
 * Gift box that releases at most one item per hit until its hit count runs out, then spawns _obj
 * in its place and removes its parent.
 */
using UnityEngine;

public class TheBoxGift : MonoBehaviour {
    [SerializeField]
    private GameObject _obj;
    [SerializeField]
    private int iNumberOfBox = 1;

    public void HitMe() {
        // Once the count is zero, further hits do nothing.
        if (iNumberOfBox==0) {
            return;
        }
        iNumberOfBox--;
        // A null result means no item this hit, but the hit still uses up a count.
        GameObject objShow = TheItemsManager.Instance.CallGiftFromBrick(ThePoolingManager.Instance.LIST_GIFT_GAMEOBJECT_FOR_BRICK_GIFT);
        if (objShow != null) {
            objShow = Instantiate(objShow, this.transform.position + new Vector3(0, 1.3f, 0), Quaternion.identity);
            Rigidbody2D _rig = objShow.GetComponent<Rigidbody2D>();
            if (_rig) {
                _rig.velocity = Vector3.zero;
                // Integer Random.Range excludes its upper bound, so this is 0 or 1, launching the
                // item at (2, 6) or (-2, 6).
                int random = Random.Range(0, 2);
                if (random == 0) {
                    _rig.velocity += new Vector2(2, 6);
                }
                else _rig.velocity += new Vector2(-2, 6);
            }
        }
        // On the last hit, e.g. count 1 dropping to 0, _obj appears at the box position and the
        // whole parent object is destroyed.
        if (iNumberOfBox == 0) {
            Instantiate(_obj, this.transform.position, Quaternion.identity);
            Destroy(transform.parent.gameObject);
        }
    }
}
