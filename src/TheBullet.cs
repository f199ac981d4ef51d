/*
 * Moves a bullet sideways each frame. On trigger contact it damages an enemy, breaks a brick or
 * hits a gift box. It then explodes and deactivates unless the touched object lets bullets pass.
 */
using UnityEngine;

public class TheBullet : MonoBehaviour {
    [SerializeField]
    private float fSpeed;
    public Vector2 vDireaction;
    Vector2 vStartPos;
    Transform thisTransform;
    Vector2 _newpos;
    // Update is called once per frame
    void Update() {
        _newpos.y= this.transform.position.y;
        // The target is one vDireaction.x step ahead at the current height, so MoveTowards moves
        // the bullet straight sideways at fSpeed units per second; only the x part of vDireaction
        // steers it.
        _newpos.x= this.transform.position.x + vDireaction.x;
        thisTransform.position = Vector2.MoveTowards(thisTransform.position, _newpos, fSpeed * Time.deltaTime);
    }

    private void OnTriggerEnter2D(Collider2D other) {
        //--enemy
        if (other.GetComponent<TheEnemyClass>()) {
            other.GetComponent<TheEnemyClass>().HitBullet();
        }
        else if (other.GetComponent<TheBrick>()) {
            other.GetComponent<TheBrick>().DestroyThis();
        }
        else if (other.GetComponent<TheBoxGift>()) {
            other.GetComponent<TheBoxGift>().HitMe();
        }
        // The bullet is deactivated rather than destroyed, so it can be enabled again later.
        if (!other.GetComponent<TheItemProperties>().bBulletCanGoCross) {
            ThePoolingManager.Instance.GetEffect(EFFECT_TYLE.BulletPlayerExplosion, thisTransform.position);
            TheSoundManager.Instance.PlaySoundCharacter(TheSoundManager.SOUND_CHARACTER.BulletExplosion, 0.6f);
            this.gameObject.SetActive(false);
        }
    }
    private void OnEnable() {
        // thisTransform is cached here, so Update depends on OnEnable having run first.
        thisTransform = transform;
        vStartPos = thisTransform.position;
    }
}
