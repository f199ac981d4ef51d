/*
 * Empty subclass of TmxObject with no added fields or behavior.
 */
using UnityEngine;

namespace Tiled2Unity
{
    public class PolygonObject : TmxObject
    {
    }
}
