// Stand-in for the Unity engine (not Unity): animation, sound, the immediate-mode GUI, textures from Resources,
// and the device and ad plugin calls the scripts make. What is drawn, played and called is recorded, not rendered.
using System;
using System.Buffers.Binary;
using System.Collections.Generic;
using System.IO;
using System.Linq;

namespace UnityEngine
{
    public enum WrapMode { Default, Once, Loop }

    public class AnimationClip : Object
    {
        public float length = 1;
    }

    public class AnimationState
    {
        public WrapMode wrapMode;
        public int layer;
        internal float length, end;
    }

    public class Animation : Behaviour
    {
        Dictionary<string, AnimationState> states = new Dictionary<string, AnimationState>();

        public AnimationState this[string name] { get { return states.GetValueOrDefault(name); } }
        public bool isPlaying { get { return states.Keys.Any(IsPlaying); } }

        public void AddClip(AnimationClip clip, string newName) { states[newName] = new AnimationState { length = clip.length }; }
        public bool IsPlaying(string name) { return this[name] != null && Time.time < this[name].end; }

        // Plays a clip for its length (a looping one until stopped), stopping the others of its layer; a playing one goes on.
        public void Play(string name)
        {
            var state = this[name];
            if (state == null) return;
            if (!IsPlaying(name))
            {
                state.end = state.wrapMode == WrapMode.Loop ? float.MaxValue : Time.time + state.length;
                Engine.Log(gameObject.name + " plays " + name);
            }
            foreach (var other in states.Values.Where(s => s != state && s.layer == state.layer))
                other.end = 0;
        }

        public void CrossFade(string name, float fadeLength) { Play(name); }
        public void Stop(string name) { if (this[name] != null) this[name].end = 0; }
    }

    public class AudioClip : Object
    {
    }

    public class AudioSource : Behaviour
    {
        public bool mute;

        public static void PlayClipAtPoint(AudioClip clip, Vector3 position) { Engine.Log("sound " + clip.name); }
    }

    public class Texture : Object
    {
        public int width, height;
    }

    public enum ScaleMode { StretchToFill }

    public static class Resources
    {
        // Textures are PNG files in Resources/ beside the program; width and height come from the file.
        public static Object Load(string path, Type systemTypeInstance)
        {
            string file = Path.Combine(AppContext.BaseDirectory, "Resources", path + ".png");
            if (!File.Exists(file)) return null;
            byte[] png = File.ReadAllBytes(file);
            return new Texture { name = path, width = BinaryPrimitives.ReadInt32BigEndian(png.AsSpan(16)), height = BinaryPrimitives.ReadInt32BigEndian(png.AsSpan(20)) };
        }
    }

    public class GUIStyle
    {
        public int fontSize;
        public float fixedWidth, fixedHeight;
    }

    public class GUISkin : Object
    {
        public GUIStyle[] customStyles;
        public GUIStyle horizontalSlider = new GUIStyle(), horizontalSliderThumb = new GUIStyle();
    }

    public class GUIText : Behaviour
    {
    }

    public static class GUI
    {
        public static GUISkin skin;
        // What this frame's OnGUI drew, in order.
        public static List<string> shown = new List<string>();

        public static void DrawTexture(Rect position, Texture image, ScaleMode scaleMode = ScaleMode.StretchToFill) { shown.Add("texture " + image.name + " at " + position); }
        public static void Label(Rect position, string text, GUIStyle style) { shown.Add("label " + text + " at " + position); }

        // True when the frame's touch falls inside the button.
        public static bool Button(Rect position, Texture image, GUIStyle style)
        {
            shown.Add("button " + image.name + " at " + position);
            return Input.tap.HasValue && position.Contains(Input.tap.Value);
        }
    }

    public enum AndroidActivityIndicatorStyle { Large }

    public static class Handheld
    {
        public static void SetActivityIndicatorStyle(AndroidActivityIndicatorStyle style) { }
        public static void StartActivityIndicator() { Engine.Log("activity indicator shown"); }
    }

    // The Android classes and the InMobi ad plugin are not here: a call is only reported.
    public class AndroidJavaObject
    {
        public T GetStatic<T>(string fieldName) { return (T)(object)new AndroidJavaObject(); }
        public void Call(string methodName, params object[] args) { Engine.Log("ad plugin: " + methodName); }
    }

    public class AndroidJavaClass : AndroidJavaObject
    {
        public AndroidJavaClass(string className) { }
    }
}
