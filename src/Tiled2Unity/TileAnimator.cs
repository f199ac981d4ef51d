/*
 * Shows or hides a tile mesh on a repeating cycle: a timer wraps by TotalAnimationTime and the
 * renderer is on only while the timer is in [StartTime, StartTime + Duration).
 */
using UnityEngine;

namespace Tiled2Unity
{
    public class TileAnimator : MonoBehaviour
    {
        public float StartTime = -1f;
        public float Duration = -1f;
        public float TotalAnimationTime = -1f;

        private float timer = 0.0f;
        private MeshRenderer meshRenderer;
        void Awake()
        {
            this.meshRenderer = this.GetComponent<MeshRenderer>();
        }

        void Start()
        {
            this.timer = 0.0f;
        }

        void Update()
        {
            // Update our animation timer
            timer += Time.deltaTime;
            // With total 1.0, start 0.25 and duration 0.25, a timer of 1.3 wraps to 0.3 and the
            // tile shows.
            while (timer > TotalAnimationTime)
            {
                timer -= TotalAnimationTime;
            }

            // Should we be showing/hiding this tile?
            this.meshRenderer.enabled = (timer >= StartTime) && (timer < (StartTime + Duration));
        }

    }
}
