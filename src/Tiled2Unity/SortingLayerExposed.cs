using UnityEngine;

namespace Tiled2Unity
{
    // Stores the meta-data of a Unity Sorting Layer

    public class SortingLayerExposed : MonoBehaviour
    {
    }
}
