/*
 * Moves the object back and forth along the chain of child points under PARENT_OF_LIST_POS at
 * fSpeedMove units per second, turning around at each end.
 */
using System.Collections.Generic;
using UnityEngine;

public class TheLadder : MonoBehaviour
{
    private Transform thisTransform;

    private Vector2 vOriginalPos;
    private Vector2 vNewPos;

    [SerializeField]
    private float fSpeedMove;

    [SerializeField]
    private Transform PARENT_OF_LIST_POS;

    public List<Transform> LIST_POS;

    private int iIndexOfList;
    private bool bDirectionUp;

    private void Awake()
    {
        for (int i = 0; i < PARENT_OF_LIST_POS.childCount; i++)
        {
            LIST_POS.Add(PARENT_OF_LIST_POS.GetChild(i));
        }
    }

    /// <summary>
    /// Starts at point 0 with the target also at point 0 and the index at 1. Because bDirectionUp
    /// starts false, the first arrivals step the index down to -1, which flips the direction upward
    /// and sends the object toward point 1.
    /// </summary>
    void Start()
    {
        thisTransform = transform;
        vOriginalPos = thisTransform.position;
        vNewPos = LIST_POS[iIndexOfList].position;
        thisTransform.position = vNewPos;
        iIndexOfList = 1;
    }

    private void OnDisable()
    {
        CancelInvoke("ChangeDiraction");
    }

    void Update()
    {
        thisTransform.position = Vector2.MoveTowards(thisTransform.position, vNewPos, Time.deltaTime * fSpeedMove);

        // MoveTowards lands exactly on the target, so this equality holds on arrival. With 4
        // points the visit order is 0,1,2,3,2,1,0,1, and the turnaround needs at least two points.
        if ((Vector2)thisTransform.position == vNewPos)
        {
            if (bDirectionUp)
            {
                iIndexOfList++;
                if (iIndexOfList == LIST_POS.Count)
                {
                    bDirectionUp = false;
                    iIndexOfList = LIST_POS.Count - 2;
                }
            }
            else
            {
                iIndexOfList--;
                if (iIndexOfList == -1)
                {
                    bDirectionUp = true;
                    iIndexOfList = 1;
                }
            }

            vNewPos = LIST_POS[iIndexOfList].position;
        }
    }

    /// <summary>
    /// Chỉ được sử dụng ở map hj vẽ ra sẻ hud v
    /// </summary>
    private void OnDrawGizmos()
    {
        Gizmos.color = Color.blue;
        for (int i = 0; i < LIST_POS.Count; i++)
        {
            if (i + 1 < LIST_POS.Count)
            {
                Gizmos.DrawLine(LIST_POS[i].position, LIST_POS[i + 1].position);
            }
        }
    }
}
