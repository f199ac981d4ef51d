/*
 * Sets the renderer's _Color to white with Opacity as alpha through a MaterialPropertyBlock, on
 * Awake and whenever the Inspector value changes; ExecuteInEditMode runs this in the editor too.
 */
using UnityEngine;

namespace Tiled2Unity
{
    // Use Unity's built-in GPU Instancing
    // https://docs.unity3d.com/Manual/GPUInstancing.html

    [ExecuteInEditMode]
    public class GPUInstancing : MonoBehaviour
    {
        [Range(0.0f, 1.0f)]
        public float Opacity = 1.0f;

        void Awake()
        {
            SetPropertyBlock();
        }

        void OnValidate()
        {
            SetPropertyBlock();
        }

        void SetPropertyBlock()
        {
            MeshRenderer mr = gameObject.GetComponent<MeshRenderer>();
            if (mr != null)
            {
                // A fresh block replaces any block set earlier on this renderer.
                MaterialPropertyBlock block = new MaterialPropertyBlock();
                block.SetColor("_Color", new Color(1.0f, 1.0f, 1.0f, Opacity));
                mr.SetPropertyBlock(block);
            }
        }
    }
}
