using UnityEngine;

namespace Tiled2Unity
{
    // Missed re-import error
    public class ImportBehaviour : MonoBehaviour
    {
        /// <summary>
        /// Path of the exported XML, quoted in the error below.
        /// </summary>
        public string Tiled2UnityXmlPath = string.Empty;

        // Match up the version of Tiled2Unity we're sent with the version of the Tiled2Unity scripts in our project.
        public string ExporterTiled2UnityVersion = "tiled2unity.version.not.set";

        /// <summary>
        /// Logs an error on every frame while this component exists, so a leftover import object is
        /// hard to miss.
        /// </summary>
        private void Update()
        {
            // This error message should be clue to the user that they need to re-import rather than attempting to play.
            Debug.LogError(string.Format("ImportBehaviour based on '{0}' left in scene after importing. Check if import was successful and remove this object from scene {1}", this.Tiled2UnityXmlPath, gameObject.name));
        }
    }
}
