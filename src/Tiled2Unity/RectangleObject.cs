using UnityEngine;

namespace Tiled2Unity
{
    /// <summary>
    /// Empty TmxObject subclass; all its data comes from the base.
    /// </summary>
    public class RectangleObject : TmxObject
    {
    }
}
