// Stand-in for Unity's MonoBehaviour, coroutines and yield instructions. Messages (Awake, Start,
// Update, ...) are found by name, private ones included, and sent by TheEngine.
using System;
using System.Collections;
using System.Collections.Generic;

namespace UnityEngine
{
    public class MonoBehaviour : Behaviour
    {
        [NonSerialized] internal bool bAwoken;
        [NonSerialized] internal bool bLive;
        [NonSerialized] internal bool bStarted;

        public void Invoke(string methodName, float time)
        {
            TheEngine.AddInvoke(this, methodName, time);
        }

        public void CancelInvoke(string methodName)
        {
            TheEngine.CancelInvoke(this, methodName);
        }

        public Coroutine StartCoroutine(IEnumerator routine)
        {
            return TheEngine.StartCoroutine(this, routine);
        }
    }

    public class YieldInstruction
    {
    }

    public sealed class Coroutine : YieldInstruction
    {
        internal MonoBehaviour mbOwner;
        internal readonly Stack<IEnumerator> STACK_ROUTINE = new Stack<IEnumerator>();
        internal Func<bool> funcReady;
        internal bool bFinished;
    }

    public sealed class WaitForSeconds : YieldInstruction
    {
        internal readonly float fSeconds;

        public WaitForSeconds(float seconds)
        {
            fSeconds = seconds;
        }
    }

    public sealed class WaitForSecondsRealtime : YieldInstruction
    {
        internal readonly float fSeconds;

        public WaitForSecondsRealtime(float time)
        {
            fSeconds = time;
        }
    }
}
