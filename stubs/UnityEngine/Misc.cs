// Plain stand-in for the Unity engine: screen, camera, sprites, animator, sound, input and the application.
using System.Collections.Generic;

namespace UnityEngine;

public static class Screen
{
    /// <summary>
    /// Fixed here, whereas in Unity the size follows the window.
    /// </summary>
    public const int width = 1920;
    public const int height = 1080;
}

public class Camera : Component
{
    public float orthographicSize = 5;

    public static Camera main => GameObject.FindGameObjectWithTag("MainCamera")?.GetComponent<Camera>();

    public Vector3 ScreenToWorldPoint(Vector3 position)
    {
        float height = orthographicSize * 2, width = height * Screen.width / Screen.height;
        return transform.position + new Vector3((position.x / Screen.width - 0.5f) * width, (position.y / Screen.height - 0.5f) * height, position.z);
    }
}

public class Sprite : Object
{
}

public class SpriteRenderer : Component
{
    public Sprite sprite;
    public Color color;
    public bool enabled = true;
    public int sortingOrder;
}

public class Animator : Component
{
    Dictionary<string, bool> parameters = new Dictionary<string, bool>();

    /// <summary>
    /// The flag stays set, unlike Unity, which clears a trigger once a transition uses it.
    /// </summary>
    public void SetTrigger(string name) => parameters[name] = true;

    public void SetBool(string name, bool value) => parameters[name] = value;

    public bool GetBool(string name) => parameters.GetValueOrDefault(name);
}

public class AudioClip : Object
{
}

public class AudioSource : Component
{
    /// <summary>
    /// Only prints the clip name, and no sound plays.
    /// </summary>
    public static void PlayClipAtPoint(AudioClip clip, Vector3 position, float volume) => System.Console.WriteLine("sound: " + clip.name);
}

public static class Input
{
    public static Dictionary<string, float> axes = new Dictionary<string, float>();

    public static float GetAxis(string axisName) => axes.GetValueOrDefault(axisName);
}

public static class Application
{
    public static void Quit() => Engine.quit = true;
}

public class WaitForSeconds
{
    internal float seconds;

    public WaitForSeconds(float seconds)
    {
        this.seconds = seconds;
    }
}
