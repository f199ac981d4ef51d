/*
 * Scales the listed UI texts to the screen once at start: each font size is the screen width
 * divided by that entry's value, truncated.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class TheTextManager : MonoBehaviour {
    [System.Serializable]
    public struct CONFIG_TEXT {
        public Text _text;
        public float _fontsize;
    }
    public List<CONFIG_TEXT> LIST_TEXT;
    private void Start() {
        foreach(CONFIG_TEXT _config in LIST_TEXT) {
            if (_config._text) {
                // For example, width 1080 and _fontsize 30 give size 36; entries with no Text are
                // skipped.
                _config._text.fontSize = (int)(Screen.width / _config._fontsize);
            }
        }
    }
}
