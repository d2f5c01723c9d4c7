// Plain stand-in for the Unity engine: the running scene and the frames that the host steps.
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine;

public static class Engine
{
    public static List<Transform> roots = new List<Transform>();
    public static bool quit;
    internal static List<GameObject> doomed = new List<GameObject>();
    static List<Routine> routines = new List<Routine>();
    static float time;
    static int frame;

    class Routine
    {
        public IEnumerator steps;
        public int frame;
        public float wake;
    }

    public static void Step(float seconds)
    {
        frame++;
        Time.deltaTime = seconds * Time.timeScale;
        time += Time.deltaTime;
        List<Component> components = Active().SelectMany(o => o.components).ToList();
        foreach (Component component in components.Where(c => !c.started))
        {
            component.started = true;
            Send(component, "Start", null);
        }
        foreach (Component component in components)
        {
            Send(component, "Update", null);
        }
        foreach (Routine routine in routines.Where(r => r.frame < frame && r.wake <= time).ToList())
        {
            Advance(routine);
        }
        // Physics runs once per Step here, after Update and coroutines and with the same time
        // step, whereas Unity steps physics on its own fixed timestep before Update.
        Physics2D.Simulate(Time.deltaTime);
        foreach (GameObject gone in doomed)
        {
            gone.transform.parent = null;
            roots.Remove(gone.transform);
        }
        doomed.Clear();
    }

    internal static void Clear()
    {
        roots.Clear();
        doomed.Clear();
        routines.Clear();
        Physics2D.touching.Clear();
    }

    internal static IEnumerable<GameObject> Active() => roots.ToList().SelectMany(Active);

    static IEnumerable<GameObject> Active(Transform t) => t.gameObject.activeSelf ? t.children.SelectMany(Active).Prepend(t.gameObject) : Enumerable.Empty<GameObject>();

    internal static void Run(IEnumerator steps)
    {
        Routine routine = new Routine { steps = steps };
        routines.Add(routine);
        Advance(routine);
    }

    static void Advance(Routine routine)
    {
        if (!routine.steps.MoveNext())
        {
            routines.Remove(routine);
            return;
        }
        routine.frame = frame;
        // Any yielded value other than WaitForSeconds just resumes on the next Step, so a yielded
        // nested coroutine is not waited for, unlike in Unity.
        routine.wake = time + (routine.steps.Current is WaitForSeconds wait ? wait.seconds : 0);
    }

    internal static void SendAll(GameObject o, string message, object argument)
    {
        foreach (Component component in o.components.ToList())
        {
            Send(component, message, argument);
        }
    }

    internal static void Send(Component component, string message, object argument)
    {
        MethodInfo method = component.GetType().GetMethod(message, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic);
        if (method != null)
        {
            method.Invoke(component, BindingFlags.DoNotWrapExceptions, null, method.GetParameters().Length == 0 ? null : new[] { argument }, null);
        }
    }
}
