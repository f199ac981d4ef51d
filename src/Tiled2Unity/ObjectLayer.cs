using UnityEngine;

namespace Tiled2Unity
{
    // An object layer in Tmx is a folder for storing objects 
    public class ObjectLayer : Layer
    {
        /// <summary>
        /// Layer colour; the default is all zero, which is fully transparent.
        /// </summary>
        public Color Color;
    }
}
