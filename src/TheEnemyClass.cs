/*
 * Shared enemy base that reads a drop chance and a drop count from game config at start and tracks
 * health and state. A lethal bullet hit scatters coin or gem pickups, then launches the body
 * upward under gravity and destroys it one second later.
 */
using UnityEngine;
public abstract class TheEnemyClass : MonoBehaviour {
    public int iBlood;
    public float fSpeedMove;
    public float fTimeDelayToTurnBack;
    public AudioClip auSoundDead;
    public STATE eState;

    int iXacSuatSinhQua, iNumberGiftCoinOrGem;
    public Vector2 vCurrentBasePos;
    private void Start() {
        // int.Parse throws if the config value is not an integer.
        iXacSuatSinhQua         = int.Parse(TheGameInfomation.Instance.GetValueGameConfig("percent_coin_from_dead_enemy"));
        iNumberGiftCoinOrGem    = int.Parse(TheGameInfomation.Instance.GetValueGameConfig("coin_from_dead_enemy"));
    }
    //--- Move to current pos
    public void Move(Transform _tran, Vector2 _targetPos) {
        vCurrentBasePos = _tran.position;
        // MoveTowards caps each step at fSpeedMove times the frame time, so the move never
        // overshoots _targetPos.
        vCurrentBasePos = Vector2.MoveTowards(vCurrentBasePos, _targetPos, Time.deltaTime * fSpeedMove);
        _tran.position = vCurrentBasePos;
    }
    //---Dead
    public void Dead() {
        Rigidbody2D _rig = GetComponent<Rigidbody2D>();
        if (_rig==null) {
            _rig = gameObject.AddComponent<Rigidbody2D>();
        }
        // Turning off kinematic lets gravity at scale 4 pull the body back down after the upward
        // kick of 8.
        _rig.isKinematic = false;
        _rig.gravityScale = 4;
        _rig.velocity = Vector3.zero;
        _rig.velocity += new Vector2(0, 8);
        eState = STATE.Dead;
        TheSoundManager.Instance.PlaySound(auSoundDead);
        Invoke("Destroy", 1f);
    }
    void Destroy() {
        Destroy(this.gameObject);
    }
    ///---hit bullet
    public virtual void HitBullet(int _blood=1) {
        // Hits on a dead enemy are ignored, so Gift and Dead run only once.
        if (eState==STATE.Dead) {
            return;
        }
        iBlood -= _blood;
        // For example, iBlood 1 with the default damage 1 gives 0, which triggers the drop and
        // then death.
        if (iBlood<=0) {
            Gift();
            Dead();
        }
    }

    ///-----Rotation
    public void RotationTransform(Transform _tran, Vector3 _direction) {
        _tran.eulerAngles = _direction;
    }

    ///--------Gift after dead
    public void Gift() {
        // The result runs from 0 to 100, so a config value of 30 gives coins on 30 of 101 rolls
        // and gems otherwise.
        int random = Random.Range(0, 101);
        GameObject objGift = null;
        if (random<iXacSuatSinhQua) {
            objGift = ThePoolingManager.Instance.objEatingCoin;
        }
        else {
            objGift = ThePoolingManager.Instance.objEatingGem;
        }
        for (int i= 0; i < iNumberGiftCoinOrGem; i++) {
            GameObject gift = Instantiate(objGift, this.transform.position + new Vector3(0, 2f, 0), Quaternion.identity);
            // Integer Random.Range(-3, 3) gives a horizontal speed from -3 to 2, plus 7 upward.
            gift.GetComponent<Rigidbody2D>().velocity += new Vector2(Random.Range(-3, 3), 7);
        }
    }
}
