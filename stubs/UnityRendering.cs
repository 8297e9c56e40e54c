// Stand-in for Unity's rendering and platform classes: Material, Texture, Texture2D, Sprite, Renderer,
// MeshRenderer, LineRenderer, Animator, CanvasGroup, Cursor, Screen, Application and Debug. Nothing is
// drawn: each keeps the state that the scripts set, so the host and the tests can read it back.
using System;
using System.Collections.Generic;
using System.IO;

namespace UnityEngine
{
    public class Texture : Object
    {
    }

    /// <summary>A blank named placeholder.</summary>
    public class Texture2D : Texture
    {
        /// <summary>
        /// The width and height are dropped, while Unity's Texture2D reports them through its width
        /// and height properties.
        /// </summary>
        public Texture2D(int width, int height)
        {
        }
    }

    /// <summary>A blank named placeholder.</summary>
    public class Sprite : Object
    {
    }

    public class Material : Object
    {
        private readonly Dictionary<string, Texture> _textures = new Dictionary<string, Texture>();
        private readonly HashSet<string> _keywords = new HashSet<string>();

        public Color color = new Color(1f, 1f, 1f);

        public Material(string name)
        {
            this.name = name;
        }

        public Material(Material source)
        {
            name = source.name;
            color = source.color;
            _textures = new Dictionary<string, Texture>(source._textures);
            _keywords = new HashSet<string>(source._keywords);
        }

        public Texture mainTexture
        {
            get { return GetTexture("_MainTex"); }
            set { SetTexture("_MainTex", value); }
        }

        public void SetTexture(string name, Texture value)
        {
            _textures[name] = value;
        }

        public Texture GetTexture(string name)
        {
            return _textures.TryGetValue(name, out Texture t) ? t : null;
        }

        public void EnableKeyword(string keyword)
        {
            _keywords.Add(keyword);
        }

        public void DisableKeyword(string keyword)
        {
            _keywords.Remove(keyword);
        }

        public bool IsKeywordEnabled(string keyword)
        {
            return _keywords.Contains(keyword);
        }
    }

    public class Renderer : Component
    {
        private Material _material;
        private bool _instanced;

        public Material sharedMaterial
        {
            get { return _material; }
            set { _material = value; _instanced = false; }
        }

        /// <summary>As in Unity, the first read gives this renderer its own copy of the material.</summary>
        public Material material
        {
            get
            {
                if (!_instanced)
                {
                    _material = _material == null ? new Material("Default") : new Material(_material);
                    _instanced = true;
                }
                return _material;
            }
            set { _material = value; _instanced = true; }
        }
    }

    public class MeshRenderer : Renderer
    {
    }

    public class LineRenderer : Renderer
    {
        private Vector3[] _positions = new Vector3[0];

        public float startWidth;
        public float endWidth;
        public Color startColor;

        public int positionCount
        {
            get { return _positions.Length; }
            set { Array.Resize(ref _positions, value); }
        }

        public void SetPosition(int index, Vector3 position)
        {
            _positions[index] = position;
        }

        public Vector3 GetPosition(int index)
        {
            return _positions[index];
        }

        public void SetPositions(Vector3[] positions)
        {
            Array.Copy(positions, _positions, Math.Min(positions.Length, _positions.Length));
        }
    }

    /// <summary>Keeps its parameters; a trigger stays set, and GetBool reads it.</summary>
    public class Animator : Behaviour
    {
        private readonly Dictionary<string, bool> _bools = new Dictionary<string, bool>();

        public void SetBool(string name, bool value)
        {
            _bools[name] = value;
        }

        public bool GetBool(string name)
        {
            return _bools.TryGetValue(name, out bool value) && value;
        }

        public void SetTrigger(string name)
        {
            _bools[name] = true;
        }
    }

    public class CanvasGroup : Behaviour
    {
        private float _alpha = 1f;

        public float alpha
        {
            get { return _alpha; }
            set { _alpha = Mathf.Clamp01(value); }
        }
    }

    public enum CursorMode
    {
        Auto,
        ForceSoftware
    }

    public static class Cursor
    {
        /// <summary>The texture of the last SetCursor call.</summary>
        public static Texture2D current { get; private set; }

        /// <summary>
        /// The hotspot and cursor mode are ignored, while Unity applies both when it sets the
        /// cursor.
        /// </summary>
        public static void SetCursor(Texture2D texture, Vector2 hotspot, CursorMode cursorMode)
        {
            current = texture;
        }

        internal static void Reset()
        {
            current = null;
        }
    }

    public static class Screen
    {
        /// <summary>
        /// This is a plain field, so setting it only stores the value; Unity's fullScreen property
        /// also switches the display mode.
        /// </summary>
        public static bool fullScreen = true;
    }

    public enum LogType
    {
        Error,
        Assert,
        Warning,
        Log,
        Exception
    }

    public static class Application
    {
        public delegate void LogCallback(string condition, string stackTrace, LogType type);

        public static event LogCallback logMessageReceived;

        /// <summary>A folder under the user's home; the host may point it elsewhere.</summary>
        public static string persistentDataPath { get; set; } = Path.Combine(
            Environment.GetFolderPath(Environment.SpecialFolder.UserProfile), ".config", "unity3d", "DefaultCompany", "CircuitGame");

        /// <summary>True once Quit has run; the host stops there.</summary>
        public static bool hasQuit { get; internal set; }

        public static void Quit()
        {
            if (hasQuit)
            {
                return;
            }
            hasQuit = true;
            Engine.Quit();
        }

        internal static void Log(string message, LogType type)
        {
            (type == LogType.Log ? Console.Out : Console.Error).WriteLine(message);
            logMessageReceived?.Invoke(message, "", type);
        }
    }

    public static class Debug
    {
        public static void Log(object message)
        {
            Application.Log(message?.ToString(), LogType.Log);
        }

        public static void LogWarning(object message)
        {
            Application.Log(message?.ToString(), LogType.Warning);
        }

        public static void LogError(object message)
        {
            Application.Log(message?.ToString(), LogType.Error);
        }

        public static void LogException(Exception exception)
        {
            Application.Log(exception.ToString(), LogType.Exception);
        }
    }
}
