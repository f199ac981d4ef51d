/*
 * Plays the jump pad's animation and, 0.5 s later, launches the character with Jump(20), but only
 * if it is still within 0.5 units of the pad horizontally.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class TheJumper : MonoBehaviour
{
    public Animator aniJumper;

    public void PlayAnimation()
    {
        aniJumper.Play(0);
    }

    public IEnumerator IeJump(TheCharacter _theCharacter)
    {
        PlayAnimation();
        yield return new WaitForSeconds(0.5f);
        if (Mathf.Abs(_theCharacter.transform.position.x - transform.position.x) < 0.5f)
        {
            _theCharacter.iJumperCounter = -1;
            _theCharacter.Jump(20);
        }
    }
}
