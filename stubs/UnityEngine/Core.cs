// Stand-in for the rest of the Unity engine's API that the game's scripts call: time, input, logging, player
// settings, animators, renderers, sound and particles (which print what they play), the immediate GUI and the
// attributes. Nothing is drawn or heard.
using System;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
    /// <summary>
    /// Both delta properties give the fixed Engine.frameTime of 1/64 second, unlike Unity, where
    /// deltaTime changes from frame to frame and is scaled by Time.timeScale.
    /// </summary>
    public static class Time
    {
        public static float time { get { return Engine.time; } }
        public static float deltaTime { get { return Engine.frameTime; } }
        public static float unscaledDeltaTime { get { return Engine.frameTime; } }
    }

    public enum KeyCode { Escape }

    public static class Input
    {
        public static bool GetMouseButtonDown(int button) { return button == 0 && Engine.mouseDown; }
        public static bool GetMouseButton(int button) { return button == 0 && Engine.mouseHeld; }
        public static bool GetKeyDown(KeyCode key) { return Engine.keyDown == key; }
    }

    public static class Debug
    {
        public static void Log(object message) { Console.WriteLine(message); }
        /// <summary>
        /// The context object is ignored in this stub, unlike Unity, which uses it to point at that
        /// object in the editor.
        /// </summary>
        public static void Log(object message, Object context) { Console.WriteLine(message); }
        public static void DrawLine(Vector3 start, Vector3 end, Color color) { }
    }

    public static class Gizmos
    {
        public static void DrawLine(Vector3 from, Vector3 to) { }
    }

    public enum RuntimePlatform { OSXPlayer, IPhonePlayer, LinuxPlayer, WebGLPlayer }

    public static class Application
    {
        public static string version
        {
            // This stub reads the version of the loaded Assembly-CSharp assembly, cut to three
            // parts, and throws if no such assembly is loaded; Unity returns the version set in
            // the player settings.
            get { return AppDomain.CurrentDomain.GetAssemblies().First(a => a.GetName().Name == "Assembly-CSharp").GetName().Version.ToString(3); }
        }
        public static RuntimePlatform platform { get; set; } = RuntimePlatform.LinuxPlayer;
        public static void Quit() { Engine.quit = true; }
    }

    public static class PlayerPrefs
    {
        /// <summary>
        /// Values live only in memory and only ints are kept, unlike Unity, which saves them
        /// between runs.
        /// </summary>
        static readonly Dictionary<string, int> ints = new Dictionary<string, int>();
        public static int GetInt(string key, int defaultValue = 0) { return ints.TryGetValue(key, out int v) ? v : defaultValue; }
        public static void SetInt(string key, int value) { ints[key] = value; }
    }

    public struct AnimatorStateInfo { }

    public abstract class StateMachineBehaviour : Object
    {
        public virtual void OnStateEnter(Animator animator, AnimatorStateInfo stateInfo, int layerIndex) { }
    }

    public class Animator : Behaviour
    {
        public float speed = 1;
        public List<StateMachineBehaviour> defaultStateBehaviours = new List<StateMachineBehaviour>();
        readonly Dictionary<string, bool> bools = new Dictionary<string, bool>();
        readonly Dictionary<string, int> ints = new Dictionary<string, int>();
        public bool GetBool(string name) { return bools.TryGetValue(name, out bool v) && v; }
        public void SetBool(string name, bool value) { bools[name] = value; }
        public int GetInteger(string name) { return ints.TryGetValue(name, out int v) ? v : 0; }
        public void SetInteger(string name, int value) { ints[name] = value; }

        // Becoming active, the animator enters its default state.
        void OnEnable()
        {
            foreach (StateMachineBehaviour s in defaultStateBehaviours) s.OnStateEnter(this, new AnimatorStateInfo(), 0);
        }
    }

    public class Material : Object
    {
        public Color color = Color.white;
        Dictionary<string, float> floats = new Dictionary<string, float>();
        Dictionary<string, Color> colors = new Dictionary<string, Color>();
        public Material() { }
        public Material(Material source) { color = source.color; floats = new Dictionary<string, float>(source.floats); colors = new Dictionary<string, Color>(source.colors); }
        public void SetFloat(string name, float value) { floats[name] = value; }
        public float GetFloat(string name) { return floats.TryGetValue(name, out float v) ? v : 0; }
        public void SetColor(string name, Color value) { colors[name] = value; }
        public Color GetColor(string name) { return colors.TryGetValue(name, out Color v) ? v : default(Color); }
    }

    public class Renderer : Component
    {
        private Material _material;
        public Material material { get { return _material ?? (_material = new Material()); } set { _material = value; } }
        internal override void Cloned() { if (_material != null) _material = new Material(_material); }
    }

    public class BoxCollider : Component { }

    public class AudioClip : Object { }

    public class AudioSource : Behaviour
    {
        public void PlayOneShot(AudioClip clip) { Debug.Log("sound: " + clip.name); }
    }

    public class ParticleSystem : Component
    {
        public void Play() { Debug.Log("particles: " + name + " at " + transform.position); }
    }

    public static class GUILayout
    {
        public static void Space(float pixels) { }
        public static void Label(string text) { }

        public static string TextField(string text)
        {
            string typed = Engine.typedText ?? text;
            Engine.typedText = null;
            return typed;
        }

        public static bool Button(string text)
        {
            if (Engine.pressedButton != text) return false;
            Engine.pressedButton = null;
            return true;
        }
    }

    public class WaitForSeconds
    {
        public readonly float seconds;
        public WaitForSeconds(float seconds) { this.seconds = seconds; }
    }

    public class WaitForEndOfFrame { }

    public class SerializeField : Attribute { }
    public class HideInInspector : Attribute { }
    public class ExecuteInEditMode : Attribute { }
    public class SelectionBaseAttribute : Attribute { }
    public class RuntimeInitializeOnLoadMethodAttribute : Attribute { }
    public class TooltipAttribute : Attribute { public TooltipAttribute(string tooltip) { } }
    public class AddComponentMenu : Attribute { public AddComponentMenu(string menuName) { } }

    public class RequireComponent : Attribute
    {
        public readonly Type type;
        public RequireComponent(Type type) { this.type = type; }
    }
}
