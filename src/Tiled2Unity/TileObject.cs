/*
 * Tile object data: raw Tmx horizontal and vertical flip flags, plus tile width and height after
 * import scaling, grouped under Inspector headers.
 */
using System;
using UnityEngine;

namespace Tiled2Unity
{
    public class TileObject : TmxObject
    {
        [Header("Tmx Tile Object Properties (Raw Data)")]
        public bool TmxFlippingHorizontal = false;
        public bool TmxFlippingVertical = false;

        [Header("Tile Object Properties")]
        [Tooltip("Imported Tile Width (after scaling and transforms applied)")]
        public float TileWidth = 0.0f;
        [Tooltip("Imported Tile Height (after scaling and transforms applied)")]
        public float TileHeight = 0.0f;
    }
}
