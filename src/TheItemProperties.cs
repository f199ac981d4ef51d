using UnityEngine;
using static TheEnumDefine;

public class TheItemProperties : MonoBehaviour
{
    public ITEMS_IN_GAME eItemTyle;

    /// <summary>
    /// Nhân vật có đi xuyên hay không
    /// </summary>
    public bool bPlayerCanGoCross;

    /// <summary>
    /// Nhân vật đi vào có thu thập dược item này hj không
    /// </summary>
    public bool bIsEattingItems;

    /// <summary>
    /// Đạn có đi xuyên hay không
    /// </summary>
    public bool bBulletCanGoCross;

    // Start is called before the first frame update
    void Start()
    {
        // Collectable items always get a solid collider, whatever bPlayerCanGoCross says;
        // otherwise the pass-through flag decides whether the collider is a trigger.
        if (bIsEattingItems)
        {
            if (GetComponent<BoxCollider2D>()) GetComponent<BoxCollider2D>().isTrigger = false;
            if (GetComponent<CircleCollider2D>()) GetComponent<CircleCollider2D>().isTrigger = false;
        }
        else
        {
            if (GetComponent<BoxCollider2D>()) GetComponent<BoxCollider2D>().isTrigger = bPlayerCanGoCross;
            if (GetComponent<CircleCollider2D>()) GetComponent<CircleCollider2D>().isTrigger = bPlayerCanGoCross;
        }

        // A composite collider always follows bPlayerCanGoCross, even on collectable items,
        // because it is set after the branch above.
        if (GetComponent<CompositeCollider2D>()) GetComponent<CompositeCollider2D>().isTrigger = bPlayerCanGoCross;
    }
}
