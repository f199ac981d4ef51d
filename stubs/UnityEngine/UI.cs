// Stand-in for UnityEngine.UI (Button, Text, Image) and UnityEngine.Events (UnityEvent). The UI
// records its state and draws nothing. A UnityEvent's persistent calls are what the editor's
// OnClick list holds: a target, a method name and an optional argument, cloned with the target.
using System;
using System.Collections.Generic;
using System.Reflection;

namespace UnityEngine.Events
{
    public delegate void UnityAction();

    [Serializable]
    public class PersistentCall
    {
        public Object target;
        public string methodName;
        public object argument;
    }

    [Serializable]
    public class UnityEvent
    {
        public List<PersistentCall> LIST_PERSISTENT_CALL = new List<PersistentCall>();
        [NonSerialized] private List<UnityAction> LIST_LISTENER = new List<UnityAction>();

        public void AddListener(UnityAction call)
        {
            LIST_LISTENER.Add(call);
        }

        /// <summary>Host-facing: what the editor's OnClick list would hold.</summary>
        public void AddPersistentListener(Object target, string methodName, object argument = null)
        {
            LIST_PERSISTENT_CALL.Add(new PersistentCall { target = target, methodName = methodName, argument = argument });
        }

        public void Invoke()
        {
            // In this stub each call's exception is logged and the remaining calls still run;
            // Unity's UnityEvent.Invoke catches nothing, so a throwing listener stops the later
            // ones and reaches the caller.
            foreach (PersistentCall _call in LIST_PERSISTENT_CALL.ToArray())
            {
                if (!_call.target) continue;
                object[] _args = _call.argument == null ? new object[0] : new[] { _call.argument };
                MethodInfo _method = _call.target.GetType().GetMethod(_call.methodName, BindingFlags.Instance | BindingFlags.Public, null, Array.ConvertAll(_args, _arg => _arg.GetType()), null);
                try
                {
                    _method.Invoke(_call.target, _args);
                }
                catch (TargetInvocationException _exception)
                {
                    TheEngine.LogException(_exception.InnerException);
                }
            }
            foreach (UnityAction _listener in LIST_LISTENER.ToArray())
            {
                try
                {
                    _listener();
                }
                catch (Exception _exception)
                {
                    TheEngine.LogException(_exception);
                }
            }
        }
    }
}

namespace UnityEngine.UI
{
    public class Graphic : Behaviour
    {
        public Color color = Color.white;
    }

    public class Text : Graphic
    {
        public string text = string.Empty;
        public int fontSize = 14;
    }

    public class Image : Graphic
    {
        public Sprite sprite;
        public float fillAmount = 1f;
    }

    public class Button : Behaviour
    {
        [Serializable]
        public class ButtonClickedEvent : Events.UnityEvent
        {
        }

        public ButtonClickedEvent onClick = new ButtonClickedEvent();
    }
}
