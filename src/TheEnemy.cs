/*
 * Patrol enemy that walks its render transform left or right and pauses for fTimeDelayToTurnBack
 * after each turn. Sensors call ChangeDirection, which stops movement, flips the x sign and
 * schedules AllowMove to face the sprite the new way. Bullet hits run the base damage logic and
 * then flash the sprites red.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class TheEnemy : TheEnemyClass {
    public Transform tranRender;
    private Vector2 vCurrentPos;
    private Vector2 vNextMove;
    private bool bAllowMove = true;
    /// <summary>
    /// Starts at (1, 1), so the enemy first faces and walks right; only the x sign is used.
    /// </summary>
    private Vector2 _vDirection = Vector2.one;

    public bool bOcclusionCulling;
    public SpriteRenderer[] LIST_SPRITE;

    private void OnEnable() {
        Init();
    }
    void Init() {
        bAllowMove = false;
        Invoke("AllowMove", fTimeDelayToTurnBack);
        if (_vDirection.x > 0) {
            RotationTransform(tranRender, Vector3.zero);
        }else RotationTransform(tranRender, new Vector3(0, 180, 0));
    }
    void Update() {
        // Movement runs only while bOcclusionCulling is set and only after the turn delay has
        // ended.
        if (!bOcclusionCulling) {
            return;
        }
        if (bAllowMove == false) {
            return;
        }
        Move();
    }

    public void Move() {
        if (eState == STATE.Alive) {
            vCurrentPos = tranRender.position;
            // The target is one unit ahead at the same height, so MoveTowards moves fSpeedMove
            // units per second horizontally.
            vNextMove.x = vCurrentPos.x + _vDirection.x;
            vNextMove.y = vCurrentPos.y;
            vCurrentPos = Vector2.MoveTowards(vCurrentPos, vNextMove, Time.deltaTime * fSpeedMove);
            tranRender.position = vCurrentPos;
        }
        else {//---dead
            // A dead enemy spins 3 degrees per frame around z, so its spin speed depends on frame
            // rate.
            tranRender.eulerAngles += new Vector3(0, 0, 3);
        }
    }

    public void ChangeDirection() {
        bAllowMove = false;
        _vDirection.x = -_vDirection.x;
        Invoke("AllowMove", fTimeDelayToTurnBack);
    }
    public void AllowMove() {
        bAllowMove = true;
        if (_vDirection.x > 0) {
            RotationTransform(tranRender, Vector3.zero);
        }
        else RotationTransform(tranRender, new Vector3(0, 180, 0));
    }
    //---hit bullet
    public override void HitBullet(int _blood = 1) {
        base.HitBullet(_blood);
        StartCoroutine(IeEffectHitBullet(1));
    }

    /// <summary>
    /// _time is the number of red-then-white flashes, each 0.3 s of unscaled time, so it runs even
    /// when Time.timeScale is zero; all sprites end white.
    /// </summary>
    IEnumerator IeEffectHitBullet(int _time) {
        int _total = LIST_SPRITE.Length;
        for (int i = 0; i < _time; i++) {
            for (int j = 0; j < _total; j++) {
                LIST_SPRITE[j].color = Color.red;
            }
            yield return new WaitForSecondsRealtime(0.15f);
            for (int j = 0; j < _total; j++) {
                LIST_SPRITE[j].color = Color.white;
            }
            yield return new WaitForSecondsRealtime(0.15f);
        }
        for (int j = 0; j < _total; j++) {
            LIST_SPRITE[j].color = Color.white;
        }
    }
}
