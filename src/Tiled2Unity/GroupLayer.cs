using UnityEngine;

namespace Tiled2Unity
{
    // A group layer in Tmx is a folder that can contain any type of sub-layer (including
    // group layers). This class is empty but has the sub-layers as child objects. Useful
    // to set some values for all its sub-layers at once.
    public class GroupLayer : Layer
    {
    }
}
