using UnityEngine;

namespace Tiled2Unity
{
    // A Layer in Tmx is folder that can contain 
    // tile layers 
    // object layers
    // image layers
    // group layers (folders of layers)

    public abstract class Layer : MonoBehaviour
    {
        /// <summary>
        /// Offset shared by every layer kind; starts at zero.
        /// </summary>
        public Vector2 Offset = new Vector2();
    }
}
