/*
 * TmxObject subclass that declares nothing beyond its base.
 */
using UnityEngine;

namespace Tiled2Unity
{
    public class PolylineObject : TmxObject
    {
    }
}
