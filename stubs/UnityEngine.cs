// Stand-in for the Unity engine: a GUI that records what it draws, and Host, the frame loop.
using System.Collections;
using System.Reflection;

namespace UnityEngine;

public static class Host
{
    public static readonly List<MonoBehaviour> Behaviours = new();
    // What the last frame drew.
    public static readonly List<string> Drawn = new();
    internal static readonly List<IEnumerator> Routines = new();
    internal static string Click;
    internal static int Slider, Sliders;
    internal static float Value;

    // Runs a frame that clicks a label and moves slider number slider to value.
    public static void Frame(string click, int slider, float value)
    {
        Time.frameCount++;
        Drawn.Clear();
        (Click, Slider, Value, Sliders) = (click, slider, value, 0);
        Routines.RemoveAll(routine => !routine.MoveNext());
        foreach (var b in Behaviours) Call(b, "OnGUI");
    }

    internal static object Call(object target, string name) =>
        target.GetType().GetMethod(name, BindingFlags.Instance | BindingFlags.NonPublic)?.Invoke(target, null);
}

public class Object { public HideFlags hideFlags; }
public class MonoBehaviour : Object { public GameObject gameObject; }

public class GameObject : Object
{
    // Runs Awake; a Start coroutine goes on a yield a frame.
    public T AddComponent<T>() where T : MonoBehaviour, new()
    {
        var component = new T { gameObject = this };
        Host.Behaviours.Add(component);
        Host.Call(component, "Awake");
        // Start runs immediately here, while Unity calls it later, before the component's first
        // Update.
        if (Host.Call(component, "Start") is IEnumerator routine) Host.Routines.Add(routine);
        return component;
    }
}

public class AsyncOperation { }
public static class Time { public static int frameCount; }
public static class Screen { public static int width = 1920, height = 1080; }
public static class Mathf { public static float Max(float a, float b) => Math.Max(a, b); }
public static class Application { public static void OpenURL(string url) => Console.WriteLine("opened " + url); }

public static class GUI
{
    public static Matrix4x4 matrix;
    public static GUISkin skin = new();

    public static void DrawTexture(Rect position, Texture2D image) { }
    public static void Label(Rect position, string text, GUIStyle style) => Host.Drawn.Add(text);

    public static bool Button(Rect position, string text, GUIStyle style)
    {
        Host.Drawn.Add($"[{text}]");
        // A button counts as clicked when its label equals the frame's scripted click, not on
        // mouse input as in Unity.
        return text == Host.Click;
    }

    public static float HorizontalSlider(Rect position, float value, float leftValue, float rightValue)
    {
        // Only the slider whose draw order matches the scripted number takes the scripted value,
        // instead of reading the mouse.
        if (Host.Sliders++ == Host.Slider) value = Host.Value;
        Host.Drawn.Add("slider " + value);
        return value;
    }
}

public class GUISkin { public GUIStyle label = new(), button = new(); }
public class GUIStyleState { public Texture2D background; public Color textColor; }

public class GUIStyle
{
    public int fontSize;
    public TextAnchor alignment;
    public GUIStyleState normal = new(), hover = new(), active = new();
    public GUIStyle() { }
    /// <summary>
    /// This copies nothing from other, unlike Unity, whose copy constructor duplicates the style.
    /// </summary>
    public GUIStyle(GUIStyle other) { }
}

public class Event { public static Event current = new(); public Vector2 mousePosition; }

public class Texture2D : Object
{
    public Texture2D(int width, int height) { }
    public void SetPixel(int x, int y, Color color) { }
    public void Apply() { }
}

public struct Color(float r, float g, float b, float a = 1f)
{
    public static readonly Color white = new(1, 1, 1), black = new(0, 0, 0);
    public float r = r, g = g, b = b, a = a;
}

public struct Vector2 { public float x, y; }
public struct Vector3 { public Vector3(float x, float y, float z) { } }
public struct Matrix4x4 { public static Matrix4x4 Scale(Vector3 vector) => default; }

public struct Rect(float x, float y, float width, float height)
{
    public float x = x, y = y, width = width, height = height;
    public bool Contains(Vector2 point) => point.x >= x && point.x < x + width && point.y >= y && point.y < y + height;
}

public enum TextAnchor { MiddleLeft }
public enum HideFlags { HideAndDontSave }
