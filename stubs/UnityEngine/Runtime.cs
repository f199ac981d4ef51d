// Stand-in for the rest of the Unity engine that src/ calls: time, input, logging, application,
// screen, resources, saves, scenes, cameras, renderers, animation, audio and the attributes.
// Nothing is drawn or heard (a clip that starts prints its name); each part records the state
// the scripts set.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;

namespace UnityEngine
{
    public static class Time
    {
        public static float timeScale = 1f;

        public static float deltaTime
        {
            // A fixed frame length scaled by timeScale, not the real time since the last frame as
            // in Unity.
            get { return TheEngine.FRAME_TIME * timeScale; }
        }
    }

    public enum KeyCode
    {
        None,
        A,
        D,
        W,
        Space,
        KeypadEnter
    }

    /// <summary>Answers for the frame after the host presses or releases a key.</summary>
    public static class Input
    {
        public static bool GetKeyDown(KeyCode key)
        {
            return TheEngine.SET_KEY_DOWN.Contains(key);
        }

        public static bool GetKeyUp(KeyCode key)
        {
            return TheEngine.SET_KEY_UP.Contains(key);
        }

        public static bool GetKey(KeyCode key)
        {
            return TheEngine.SET_KEY_HELD.Contains(key);
        }
    }

    public static class Debug
    {
        public static void Log(object message)
        {
            Console.WriteLine(message);
        }

        public static void LogError(object message)
        {
            Console.WriteLine("Error: " + message);
        }

        /// <summary>
        /// Draws nothing, where Unity shows the line in the editor.
        /// </summary>
        public static void DrawRay(Vector3 start, Vector3 dir, Color color)
        {
        }
    }

    public static class Application
    {
        public static string loadedLevelName
        {
            get { return TheEngine.strSceneName; }
        }

        /// <summary>The game runs as a player build, never inside the editor.</summary>
        public static bool isEditor
        {
            get { return false; }
        }

        public static void LoadLevel(string name)
        {
            TheEngine.LoadScene(name);
        }

        public static void OpenURL(string url)
        {
            // Prints the address instead of opening it as Unity does.
            Console.WriteLine("OpenURL: " + url);
        }

        public static void Quit()
        {
            // Only prints and sets TheEngine.bQuit, where Unity stops the player.
            Console.WriteLine("Application.Quit");
            TheEngine.bQuit = true;
        }
    }

    public static class Screen
    {
        /// <summary>
        /// Fixed values that scripts can overwrite; in Unity these are read-only and give the real
        /// window size.
        /// </summary>
        public static int width = 1920;
        public static int height = 1080;
    }

    public class TextAsset : Object
    {
        public readonly string text;

        public TextAsset(string text)
        {
            this.text = text;
        }
    }

    public static class Resources
    {
        /// <summary>The Resources folder copied beside the build, where text assets are read.</summary>
        public static string strFolder = Path.Combine(AppContext.BaseDirectory, "Resources");

        /// <summary>
        /// Assets that TheEngine knows come first. Otherwise any file under strFolder whose path
        /// without extension matches, ignoring case, is read as text whatever its kind, where Unity
        /// loads built assets of their own type.
        /// </summary>
        public static Object Load(string path)
        {
            Object _asset = TheEngine.FindAsset(path);
            if (_asset) return _asset;
            foreach (string _file in Directory.Exists(strFolder) ? Directory.GetFiles(strFolder, "*", SearchOption.AllDirectories) : new string[0])
            {
                string _relative = Path.GetRelativePath(strFolder, _file).Replace('\\', '/');
                string _withoutExtension = Path.ChangeExtension(_relative, null);
                if (string.Equals(_withoutExtension, path, StringComparison.OrdinalIgnoreCase)) return new TextAsset(File.ReadAllText(_file)) { name = Path.GetFileNameWithoutExtension(_file) };
            }
            return null;
        }

        public static T Load<T>(string path) where T : Object
        {
            return Load(path) as T;
        }
    }

    /// <summary>Kept in one file, rewritten on each change, so progress outlasts a run.</summary>
    public static class PlayerPrefs
    {
        public static string strFilePath = Path.Combine(AppContext.BaseDirectory, "playerprefs.txt");
        private static Dictionary<string, string> DIC_VALUE;
        private static string strLoadedPath;

        private static Dictionary<string, string> Values()
        {
            if (DIC_VALUE != null && strLoadedPath == strFilePath) return DIC_VALUE;
            DIC_VALUE = new Dictionary<string, string>();
            strLoadedPath = strFilePath;
            if (File.Exists(strFilePath))
            {
                foreach (string _line in File.ReadAllLines(strFilePath))
                {
                    int _tab = _line.IndexOf('\t');
                    if (_tab > 0) DIC_VALUE[_line.Substring(0, _tab)] = _line.Substring(_tab + 1);
                }
            }
            return DIC_VALUE;
        }

        public static void Save()
        {
            List<string> _lines = new List<string>();
            foreach (KeyValuePair<string, string> _pair in Values()) _lines.Add(_pair.Key + "\t" + _pair.Value);
            File.WriteAllLines(strFilePath, _lines);
        }

        public static bool HasKey(string key)
        {
            return Values().ContainsKey(key);
        }

        public static void DeleteAll()
        {
            Values().Clear();
            Save();
        }

        public static int GetInt(string key, int defaultValue = 0)
        {
            string _value;
            return Values().TryGetValue(key, out _value) ? int.Parse(_value, CultureInfo.InvariantCulture) : defaultValue;
        }

        public static void SetInt(string key, int value)
        {
            Values()[key] = value.ToString(CultureInfo.InvariantCulture);
            Save();
        }

        public static string GetString(string key, string defaultValue = "")
        {
            string _value;
            return Values().TryGetValue(key, out _value) ? _value : defaultValue;
        }

        public static void SetString(string key, string value)
        {
            Values()[key] = value;
            Save();
        }
    }

    public class AsyncOperation : YieldInstruction
    {
        internal readonly string strScene;
        public float progress;
        public bool isDone;
        public bool allowSceneActivation = true;

        internal AsyncOperation(string _scene)
        {
            strScene = _scene;
        }
    }

    public enum RenderMode
    {
        ScreenSpaceOverlay,
        ScreenSpaceCamera,
        WorldSpace
    }

    public class Camera : Behaviour
    {
        /// <summary>
        /// Unlike Unity, the Camera component's own enabled flag is not checked, only that its
        /// object is active and tagged.
        /// </summary>
        public static Camera main
        {
            get
            {
                foreach (GameObject _obj in TheEngine.SceneObjects())
                {
                    if (_obj.tag == "MainCamera" && _obj.activeInHierarchy && _obj.GetComponent<Camera>()) return _obj.GetComponent<Camera>();
                }
                return null;
            }
        }
    }

    public class Canvas : Behaviour
    {
        public RenderMode renderMode;
        public Camera worldCamera;
    }

    public class Sprite : Object
    {
        public Sprite(string name)
        {
            this.name = name;
        }
    }

    public class Renderer : Component
    {
        public bool enabled = true;
    }

    public class SpriteRenderer : Renderer
    {
        public Sprite sprite;
        public Color color = Color.white;
    }

    public class MaterialPropertyBlock
    {
        internal readonly Dictionary<string, Color> DIC_COLOR = new Dictionary<string, Color>();

        public void SetColor(string name, Color value)
        {
            DIC_COLOR[name] = value;
        }

        public Color GetColor(string name)
        {
            return DIC_COLOR[name];
        }
    }

    public class MeshRenderer : Renderer
    {
        [NonSerialized] public MaterialPropertyBlock propertyBlock;

        public void SetPropertyBlock(MaterialPropertyBlock properties)
        {
            propertyBlock = properties;
        }
    }

    public class LineRenderer : Renderer
    {
        public float startWidth;
        public float endWidth;
        public Color startColor;
        public Color endColor;
        public Vector3[] positions = new Vector3[2];

        public void SetPosition(int index, Vector3 position)
        {
            positions[index] = position;
        }
    }

    public class RuntimeAnimatorController : Object
    {
    }

    /// <summary>Play records the state asked for; nothing is animated.</summary>
    public class Animator : Behaviour
    {
        public RuntimeAnimatorController runtimeAnimatorController;
        [NonSerialized] public string strCurrentState;

        public void Play(string stateName)
        {
            strCurrentState = stateName;
        }

        public void Play(int stateNameHash)
        {
            // The hash is stored as its digits, so it never equals a state name given to the
            // string overload.
            strCurrentState = stateNameHash.ToString(CultureInfo.InvariantCulture);
        }
    }

    public class AudioClip : Object
    {
        public readonly float length;

        public AudioClip(string name, float length)
        {
            this.name = name;
            this.length = length;
        }
    }

    /// <summary>Plays nothing but prints the clip's name; a clip counts as playing until its length has run (unscaled time).</summary>
    public class AudioSource : Behaviour
    {
        public AudioClip clip;
        public bool mute;
        public float volume = 1f;
        [NonSerialized] private double dStartTime = double.MinValue;
        [NonSerialized] public AudioClip lastOneShot;

        public bool isPlaying
        {
            get { return clip != null && TheEngine.dUnscaledTime - dStartTime < clip.length; }
        }

        public void Play()
        {
            dStartTime = TheEngine.dUnscaledTime;
            Heard(clip);
        }

        public void Stop()
        {
            dStartTime = double.MinValue;
        }

        public void PlayOneShot(AudioClip clip, float volumeScale = 1f)
        {
            lastOneShot = clip;
            Heard(clip);
        }

        /// <summary>What a player would hear: one line a clip started on a source that isn't muted.</summary>
        private void Heard(AudioClip _clip)
        {
            if (!mute && _clip != null) Console.WriteLine("sound: " + _clip.name);
        }
    }

    public static class Gizmos
    {
        public static Color color;

        /// <summary>
        /// Empty: nothing is drawn, where Unity draws gizmos in the editor.
        /// </summary>
        public static void DrawLine(Vector3 from, Vector3 to)
        {
        }
    }

    [AttributeUsage(AttributeTargets.Field)]
    public class SerializeField : Attribute
    {
    }

    [AttributeUsage(AttributeTargets.Field, AllowMultiple = true)]
    public class SpaceAttribute : Attribute
    {
        public SpaceAttribute(float height)
        {
        }
    }

    [AttributeUsage(AttributeTargets.Field, AllowMultiple = true)]
    public class HeaderAttribute : Attribute
    {
        public HeaderAttribute(string header)
        {
        }
    }

    [AttributeUsage(AttributeTargets.Field)]
    public class RangeAttribute : Attribute
    {
        public RangeAttribute(float min, float max)
        {
        }
    }

    [AttributeUsage(AttributeTargets.Field)]
    public class TooltipAttribute : Attribute
    {
        public TooltipAttribute(string tooltip)
        {
        }
    }

    [AttributeUsage(AttributeTargets.Field)]
    public class HideInInspector : Attribute
    {
    }

    [AttributeUsage(AttributeTargets.Class, AllowMultiple = true)]
    public class RequireComponent : Attribute
    {
        public readonly Type m_Type;

        public RequireComponent(Type requiredComponent)
        {
            m_Type = requiredComponent;
        }
    }

    [AttributeUsage(AttributeTargets.Class)]
    public class ExecuteInEditMode : Attribute
    {
    }
}

namespace UnityEngine.SceneManagement
{
    public static class SceneManager
    {
        /// <summary>Progress rises to 0.9 and waits for allowSceneActivation; then the scene is built.</summary>
        public static AsyncOperation LoadSceneAsync(string sceneName)
        {
            return TheEngine.LoadSceneAsync(sceneName);
        }
    }
}
