/*
 * Level flag whose raised-flag object is hidden at start and shown by FlagUp; a coroutine clears
 * bShowNoteNotStar after three seconds of unscaled time.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class TheFlag : MonoBehaviour {
    [SerializeField]
    private GameObject _objFlag;
    public bool bTouched=false;
    public bool bShowNoteNotStar = false;
    void Start() {
        _objFlag.SetActive(false);
    }

    public void FlagUp() {
        if (_objFlag.activeInHierarchy==false) {
            _objFlag.SetActive(true);
        }
    }
    public IEnumerator IeDelayNotShow() {
        yield return new WaitForSecondsRealtime(3f);
        bShowNoteNotStar = false;
    }
}
