// Stand-in for the Tiled2Unity importer's runtime types that src/Tiled2Unity names and doesn't
// hold: the map's size in tiles and the base of the object markers.
using UnityEngine;

namespace Tiled2Unity
{
    public class TiledMap : MonoBehaviour
    {
        public int NumTilesWide;
        public int NumTilesHigh;
    }

    public class TmxObject : MonoBehaviour
    {
    }
}
