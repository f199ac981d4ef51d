using System.Collections.Generic;
using UnityEngine;

public class TheObjMovement : MonoBehaviour
{
    /// <summary>
    /// Kéo thả vào Group gồm các điểm cần di chuyển
    /// </summary>
    public Transform GROUP_POS;

    public List<Transform> LIST_POS;

    /// <summary>
    /// Object nào đang di chuyển đến pos
    /// </summary>
    [Space(20)]
    public Transform tranObjToMove;

    /// <summary>
    /// Tốc độ di chuyển của Cái vật thể
    /// </summary>
    public float fSpeed;

    /// <summary>
    /// Thời gian delay khi di chuyển đến pos cần di chuyển tiếp theo
    /// </summary>
    public float fTimeDelay;

    /// <summary>
    /// Cho phép di chuyển hay không
    /// </summary>
    private bool bAllowMove;

    /// <summary>
    /// Đi theo vòng quay liên tục qua lại các điểm
    /// </summary>
    public bool bCycleMovement;

    /// <summary>
    /// Tự động xoay ngược lại khi gặp điểm cuối cùng
    /// </summary>
    public bool bTurnRender;

    /// <summary>
    /// Random tốc độ di chuyển
    /// </summary>
    public bool bRandomSpeed;

    void Start()
    {
        // The list is rebuilt from GROUP_POS on every Start, so any points set in the inspector
        // are replaced.
        LIST_POS.Clear();
        for (int i = 0; i < GROUP_POS.childCount; i++)
        {
            LIST_POS.Add(GROUP_POS.GetChild(i));
        }

        // The object starts on point 0 and heads for point 1, so GROUP_POS needs at least two
        // children.
        _index = 1;
        vNextPos = LIST_POS[0].position;
        tranObjToMove.position = vNextPos;

        if (bRandomSpeed)
        {
            fSpeed *= Random.Range(0.8f, 1.2f);
        }

        // A random start delay of 0 to 2 seconds keeps several movers from moving in step.
        Invoke("AllowMove", Random.Range(0, 2f));

        // Flipping the sprite only makes sense for ping-pong movement.
        if (!bCycleMovement) bTurnRender = false;
    }

    // Update is called once per frame
    void Update()
    {
        if (bAllowMove)
        {
            Move();
        }
    }

    private int _index;

    private Vector2 vCurrent;
    private Vector2 vNextPos;

    private bool _bMoveAhead = true;
    private void Move()
    {
        if (!tranObjToMove)
        {
            return;
        }

        vCurrent = tranObjToMove.position;
        vCurrent = Vector2.MoveTowards(vCurrent, vNextPos, Time.deltaTime * fSpeed);
        tranObjToMove.position = vCurrent;

        //Di chuyển chính xác đến điểm
        if (vCurrent == vNextPos)
        {
            // Ping-pong reverses at each end and pauses there for fTimeDelay. Otherwise the object
            // loops: after the last point it jumps back to point 0 and heads for point 1.
            if (bCycleMovement)
            {
                if (_bMoveAhead)
                {
                    _index++;
                    if (_index == LIST_POS.Count)
                    {
                        bAllowMove = false;
                        Invoke("AllowMove", fTimeDelay);

                        _index = LIST_POS.Count - 2;
                        _bMoveAhead = false;

                        if (bTurnRender)
                        {
                            // The object faces 0 degrees while going back and 180 degrees while
                            // going forward.
                            tranObjToMove.eulerAngles = new Vector3(0, 0, 0);
                        }
                    }
                }
                else
                {
                    _index--;
                    if (_index == -1)
                    {
                        bAllowMove = false;
                        Invoke("AllowMove", fTimeDelay);

                        _index = 1;
                        _bMoveAhead = true;

                        if (bTurnRender)
                        {
                            tranObjToMove.eulerAngles = new Vector3(0, 0, 180);
                        }
                    }
                }
            }
            else
            {
                _index++;
                if (_index == LIST_POS.Count)
                {
                    _index = 1;
                    tranObjToMove.position = LIST_POS[0].position;
                }
            }

            vNextPos = LIST_POS[_index].position;
        }
    }


    private void AllowMove()
    {
        bAllowMove = true;
    }
}
