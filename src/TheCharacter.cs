/*
 * Moves and animates the player character each frame, driven by keyboard keys or the public Key*
 * methods. Update turns held-key flags into walk and shot flags. Move then shifts the transform
 * sideways and uses short 2D raycasts to stop at walls, track ground contact and hand touched
 * items to TheItemsManager, while jumps and gravity act through the Rigidbody2D. Start links the
 * character to the Maincode_Gameplay and TheItemsManager singletons and saves the start point as
 * the checkpoint. Dead freezes and hides the character and sets GameOver, and Revice undoes that
 * at the checkpoint with three seconds of red-flashing protection.
 */
using UnityEngine;

public class TheCharacter : MonoBehaviour
{
    /// <summary>
    /// Normal or BeProtected; ProtectingTime starts the red flash only from Normal, and the flash
    /// coroutine sets it back to Normal when done.
    /// </summary>
    public TheEnumDefine.CHARACTER_SPECIAL_STATUS eTheCharacterSpecialStatus;
    public bool isTouchedWall_Left = false;
    public bool isTouchedWall_Right = false;
    /// <summary>
    /// Set by CheckWallTop, which Move runs only while airborne, so it keeps its last value while
    /// grounded.
    /// </summary>
    public bool isTouchedWall_Top = false;
    /// <summary>
    /// Changes only on transitions inside CheckWallBottom; Move also reads it to choose the run or
    /// idle animation.
    /// </summary>
    public bool isTouchedGround = false;

    /// <summary>
    /// bWalk is computed in Update from the previous frame's bWalk_Left and bWalk_Right before they
    /// are refreshed, so movement starts one frame after a key is first seen.
    /// </summary>
    private bool bWalk = false, bWalk_Left = false, bWalk_Right = false, bJump = false, bShot =false;
    /// <summary>
    /// Held-key state written by the Key* methods; pressing one direction clears the other.
    /// </summary>
    private bool bInput_left = false, bInput_right = false, bInput_jump = false, bInput_shot = false;
    /// <summary>
    /// IeChangeCharacterColorRed indexes elements 0 to 3 directly, so this needs at least four
    /// renderers; CharacterColor walks the whole array.
    /// </summary>
    public SpriteRenderer[] LIST_CHARACTOR_SPRITE;
    [Space(20)]
    [SerializeField]
    private Rigidbody2D rigiThisRigibody;
    [SerializeField]
    private Transform tranThisTranform;
    public Transform tranFoot;
    [SerializeField]
    private Animator aniAnimator;
    [SerializeField]
    private Transform tranRender;
    [SerializeField]
    private Transform tranBulletPos;

    /// <summary>
    /// fSpeedMove is in units per second because Move scales it by Time.deltaTime: at 5 and 60
    /// frames per second one frame moves about 0.083 units.
    /// </summary>
    [Space(20)]
    [Range(1f, 10f)] public float fSpeedMove;
    /// <summary>
    /// Jump sets this as the new upward velocity.
    /// </summary>
    [Range(1f, 20f)] public float fSpeedJump;
    /// <summary>
    /// Start sets this to the starting position, and Revice respawns two units above it.
    /// </summary>
    public Vector2 vCheckPoint;
    /// <summary>
    /// Jump increments this on every call, refused ones included, and applies a jump only while the
    /// new count is 1 or 2; this class never lowers it.
    /// </summary>
    public int iJumperCounter = 0;

    /// <summary>
    /// Only vDirection.x is written, as +1 or -1 for facing, so y stays 0; it is both the side-ray
    /// and the bullet direction.
    /// </summary>
    private Vector2 vCurrentPos, vDirection;

    /// <summary>
    /// The ground mask serves the side and downward rays, the item mask the upward ray.
    /// </summary>
    public LayerMask _layerMaskGround;
    public LayerMask _layerItemLayer;
    private RaycastHit2D wallMiddle;
    private RaycastHit2D wallTop;
    private RaycastHit2D wallBottom;

    // string clip name
    private string strAniClipIdie = "Dino_Idie";
    /// <summary>
    /// Animator.Play looks states up by name, so these strings must match state names in the
    /// assigned controller.
    /// </summary>
    private string strAniClipMove = "Dino_Run";
    private string strAniClipJump = "Dino_Jump";
    private string strAniClipShot = "Dino_Shot";

    public Rigidbody2D GetRigi()
    {
        return rigiThisRigibody;
    }
    void Awake()
    {
        // The body stays out of physics simulation until Start turns it back on.
        GetRigi().isKinematic = true;
    }
    void Start()
    {
        GetRigi().isKinematic = false;
        // Start needs Maincode_Gameplay and TheItemsManager instances to exist already, since it
        // hands them this character and its transform.
        Maincode_Gameplay.Instance.tranCharacter = tranThisTranform;
        TheItemsManager.Instance._theCharacter = this;
        Maincode_Gameplay.Instance._theCharacter = this;
        vCheckPoint = tranThisTranform.position;
    }

    private void OnEnable()
    {
        // Facing is read back from the render's Y rotation that the Key*_Down methods set: after
        // truncation to int, 0 means right and anything else means left, e.g. 180, or 359.9
        // becoming 359.
        if ((int)tranRender.eulerAngles.y == 0)
        {
            vDirection.x = 1f;
        }
        else
        {
            vDirection.x = -1f;
        }
    }

    void Update()
    {
        if (Maincode_Gameplay.Instance == null) return;
        InputOfPlayer();
        if(bWalk_Left || bWalk_Right)
        {
            bWalk = true;
        }
        else
        {
            bWalk = false;
        }
        bWalk_Left = bInput_left && !bInput_right;
        bWalk_Right = !bInput_left && bInput_right;
        bShot = bInput_shot;

        // Move runs before Shot, so a shot on a turning frame uses the facing Move just set.
        Move();
        Shot();
    }

    // keyboard event
    public void InputOfPlayer()
    {
        // GetKeyDown and GetKeyUp are true only on the frame a key changes, so held state is kept
        // in the bInput flags.
        if (Input.GetKeyDown(KeyCode.W))
        {
            KeyJump();
        }
        if (Input.GetKeyDown(KeyCode.Space))
        {
            KeyShot();
        }
        if (Input.GetKeyDown(KeyCode.A))
        {
            KeyMoveLeft_Down();
        }
        if (Input.GetKeyUp(KeyCode.A))
        {
            KeyMoveLeft_Up();
        }
        if (Input.GetKeyDown(KeyCode.D))
        {
            KeyMoveRight_Down();
        }
        if (Input.GetKeyUp(KeyCode.D))
        {
            KeyMoveRight_Up();
        }
    }
    public void KeyJump()
    {
        // There is no ground check; iJumperCounter inside Jump is the only limit.
        Jump(fSpeedJump);
    }
    public void KeyMoveLeft_Down()
    {
        // A 180-degree Y rotation mirrors the sprite; OnEnable reads this angle back.
        tranRender.eulerAngles = new Vector3(0f, 180f, 0f);
        bInput_left = true;
        bInput_right = false;
    }
    public void KeyMoveLeft_Up()
    {
        // Releasing A does not restore right movement: hold D, press A (which clears right),
        // release A, and the character stops although D is still down.
        bInput_left = false;
    }
    public void KeyMoveRight_Down()
    {
        tranRender.eulerAngles = new Vector3(0f, 0f, 0f);
        bInput_left = false;
        bInput_right = true;
    }
    public void KeyMoveRight_Up()
    {
        bInput_right = false;
    }
    public void KeyShot()
    {
        // Shot consumes and clears this on the next Update, so one press fires at most once.
        bInput_shot = true;
    }

    // anination
    public void PlayAniIdie()
    {
        aniAnimator.Play(strAniClipIdie);
    }
    public void PlayAniMove()
    {
        aniAnimator.Play(strAniClipMove);
    }
    public void PlayAniJump()
    {
        aniAnimator.Play(strAniClipJump);
    }
    public void PlayAniShot()
    {
        aniAnimator.Play(strAniClipShot);
    }

    public void Jump(float _JumpSpeed)
    {
        // The count rises before the limit check, so refused jumps still raise it.
        iJumperCounter++;
        if(iJumperCounter > 2)
        {
            return;
        }
        // Zeroing first discards fall speed and horizontal velocity: falling at -8 with a jump
        // speed of 10 gives exactly 10 upward, not 2.
        GetRigi().velocity = Vector3.zero;
        GetRigi().velocity += new Vector2(0f, _JumpSpeed);
        if (_JumpSpeed > 0f)
        {
            TheSoundManager.Instance.PlaySoundCharacter(TheSoundManager.SOUND_CHARACTER.Jump);
            ThePoolingManager.Instance.GetEffect(EFFECT_TYLE.SmockJumpping, tranFoot.position);
            // Clearing the parent stops the character following the transform it was attached to;
            // speeds of zero or below skip this and the effects.
            tranThisTranform.parent = null;
        }
    }
    public void Shot()
    {
        if(bShot)
        {
            // The bullet count lives in ThePlayerManager under "current_bullet"; with none left
            // nothing fires.
            if(ThePlayerManager.Instance.GetValue("current_bullet") > 0)
            {
                ThePlayerManager.Instance.AddValue("current_bullet", -1);
                PlayAniShot();
                ThePoolingManager.Instance.GetBulletOfPlayer(tranBulletPos.position, vDirection);
                TheEventManager.EventPlayerShot();
                TheSoundManager.Instance.PlaySoundCharacter(TheSoundManager.SOUND_CHARACTER.Shot);
            }
            // Both flags clear even when nothing fired, so an empty-handed press is not kept
            // waiting for ammo.
            bShot = false;
            bInput_shot = false;
        }
    }
    public void Move()
    {
        // Horizontal motion is written straight to the transform; vertical motion comes from the
        // Rigidbody2D.
        vCurrentPos = tranThisTranform.position;
        if (bWalk)
        {
            if (bWalk_Left)
            {
                vCurrentPos.x -= Time.deltaTime * fSpeedMove;
                vDirection.x = -1f;
            }
            if (bWalk_Right)
            {
                vCurrentPos.x += Time.deltaTime * fSpeedMove;
                vDirection.x = 1f;
            }

            // The x step is applied first, and CheckWallRays takes it back if a wall is within
            // reach.
            vCurrentPos = CheckWallRays(vCurrentPos);
            if(isTouchedGround)
            {
                PlayAniMove();
            }
        }
        else
        {
            if(isTouchedGround)
            {
                PlayAniIdie();
            }
        }
        // Ground is checked every frame, the ceiling only while airborne.
        CheckWallBottom(vCurrentPos);
        if(isTouchedGround == false)
        {
            CheckWallTop(vCurrentPos);
        }
        tranThisTranform.position = vCurrentPos;

        // check when character to low
        if(vCurrentPos.y < -2f)
        {
            // Dead does nothing once the status is GameOver, so staying below -2 does not repeat
            // the death.
            Dead();
        }

    }

    /// <summary>
    /// Casts 0.5 units from the stepped position in the facing direction and on a hit subtracts the
    /// same step: x 3.0 stepped to 3.1 at speed 5 and 0.02 s returns to 3.0. The Vector3 result is
    /// stored back into a Vector2, dropping the zero z.
    /// </summary>
    private Vector3 CheckWallRays(Vector2 _pos)
    {
        wallMiddle = Physics2D.Raycast(_pos, vDirection, 0.5f, _layerMaskGround);
        if(wallMiddle.collider != null)
        {
            _pos.x -= fSpeedMove * Time.deltaTime * vDirection.x;
        }

        Debug.DrawRay(_pos, vDirection, Color.blue);

        return _pos;
    }

    private void CheckWallTop(Vector2 _pos)
    {
        // An item within 1 unit above goes to ProccessItems on every airborne frame it stays in
        // reach, not just once.
        wallTop = Physics2D.Raycast(_pos, Vector2.up, 1f, _layerItemLayer);
        if (wallTop.collider != null)
        {
            isTouchedWall_Top = true;
            TheItemsManager.Instance.ProccessItems(wallTop.collider.gameObject);
        }
        else
        {
            isTouchedWall_Top = false;
        }
        Debug.DrawRay(_pos, Vector2.up * 1f, Color.black);
    }

    private void CheckWallBottom(Vector2 _pos)
    {
        wallBottom = Physics2D.Raycast(_pos, Vector2.down, 1f, _layerMaskGround);
        if (wallBottom.collider != null)
        {
            // Items underfoot are processed only on the landing frame.
            if (isTouchedGround == false)
            {
                isTouchedGround = true;
                TheItemsManager.Instance.ProccessItems(wallBottom.collider.gameObject);
            }
        }
        else
        {
            if (isTouchedGround == true)
            {
                isTouchedGround = false;
                // Walking off an edge plays the jump animation and detaches the character from its
                // parent, as a real jump does.
                PlayAniJump();
                tranThisTranform.parent = null;
            }
        }
        Debug.DrawRay(_pos, Vector2.down * 1f, Color.black);
    }

    void OnTriggerEnter2D(Collider2D other)
    {
        // Every trigger entered is passed on, with no filtering here.
        TheItemsManager.Instance.ProccessItems(other.gameObject);
    }

    public void Dead()
    {
        // The GameOver guard makes later calls do nothing until the status changes.
        if(TheGameStatusManager.Instance.eGameStatus != TheGameStatusManager.GAME_STATUS.GameOver)
        {
            ThePoolingManager.Instance.GetEffect(EFFECT_TYLE.PlayerExplosion, tranThisTranform.position);
            TheSoundManager.Instance.PlaySoundCharacter(TheSoundManager.SOUND_CHARACTER.CharacterExplosion);
            // Hides the render object and freezes the body; Revice undoes both.
            tranRender.gameObject.SetActive(false);
            GetRigi().isKinematic = true;
            GetRigi().velocity = Vector3.zero;

            TheGameStatusManager.Instance.SetGameGameOver();
        }
    }

    public void Revice()
    {
        // Runs only while revives remain, and spends one at the end.
        if(ThePlayerManager.Instance.iTimeToRevice > 0)
        {
            if(GetRigi().isKinematic)
            {
                GetRigi().isKinematic = false;
            }
            ThePlayerManager.Instance.iCURRENT_HEART = 1;
            Maincode_Gameplay.Instance.UpdateHeart();
            ProtectingTime();
            // The Vector2 to Vector3 conversion sets z to 0.
            tranThisTranform.position = vCheckPoint + new Vector2(0f, 2f);
            TheMusicManager.Instance.PlaySoundTrack();
            tranRender.gameObject.SetActive(true);
            TheGameStatusManager.Instance.eGameStatus = TheGameStatusManager.GAME_STATUS.Playing;
            ThePlayerManager.Instance.iTimeToRevice --;
        }
    }

    public void ProtectingTime()
    {
        // Starting only from Normal keeps a second flash coroutine from overlapping the first.
        if(TheEnumDefine.CHARACTER_SPECIAL_STATUS.Normal == eTheCharacterSpecialStatus)
        {
            eTheCharacterSpecialStatus = TheEnumDefine.CHARACTER_SPECIAL_STATUS.BeProtected;
            StartCoroutine(IeChangeCharacterColorRed());
        }
    }

    public System.Collections.IEnumerator IeChangeCharacterColorRed()
    {
        // 15 cycles of 0.1 s red plus 0.1 s white give 3 seconds of real time, unaffected by
        // Time.timeScale.
        for(int i = 0; i < 15; i++)
        {
            LIST_CHARACTOR_SPRITE[0].color = Color.red;
            LIST_CHARACTOR_SPRITE[1].color = Color.red;
            LIST_CHARACTOR_SPRITE[2].color = Color.red;
            LIST_CHARACTOR_SPRITE[3].color = Color.red;
            yield return new WaitForSecondsRealtime(0.1f);
            LIST_CHARACTOR_SPRITE[0].color = Color.white;
            LIST_CHARACTOR_SPRITE[1].color = Color.white;
            LIST_CHARACTOR_SPRITE[2].color = Color.white;
            LIST_CHARACTOR_SPRITE[3].color = Color.white;
            yield return new WaitForSecondsRealtime(0.1f);
        }
        eTheCharacterSpecialStatus = TheEnumDefine.CHARACTER_SPECIAL_STATUS.Normal;
        // Restores white on every renderer, including any beyond the first four.
        CharacterColor(Color.white);
    }
    public void CharacterColor(Color _color)
    {
        for(int i =0; i < LIST_CHARACTOR_SPRITE.Length; i++)
        {
            LIST_CHARACTOR_SPRITE[i].color = _color;
        }
    }

    public bool isJumpingDown()
    {
        // Zero vertical speed, such as resting on ground, returns false.
        if(GetRigi().velocity.y < 0f)
        {
            return true;
        }
        return false;
    }
}
