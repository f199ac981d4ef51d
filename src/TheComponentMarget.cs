/*
 * When a trigger overlaps an object whose item type is Eatting_Coin, a TheCoin component is added
 * to it, once for every such overlap.
 */
using UnityEngine;

public class TheComponentMarget : MonoBehaviour
{
    void OnTriggerEnter2D(Collider2D other)
    {
        TheItemProperties other_proper = other.GetComponent<TheItemProperties>();
        if (other_proper && other_proper.eItemTyle == TheEnumDefine.ITEMS_IN_GAME.Eatting_Coin)
        {
            other.gameObject.AddComponent<TheCoin>();
        }
    }
}
