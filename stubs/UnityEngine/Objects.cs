// Plain stand-in for the Unity engine: objects, components and the transform hierarchy.
using System.Collections;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine;

public class Object
{
    public virtual string name { get; set; }

    public static GameObject Instantiate(GameObject original, Vector3 position, Quaternion rotation)
    {
        GameObject copy = original.Copy(null);
        copy.transform.position = position;
        copy.transform.rotation = rotation;
        return copy;
    }

    /// <summary>
    /// Only GameObjects can be destroyed here, since passing a component throws on the cast,
    /// whereas Unity removes just that component.
    /// </summary>
    public static void Destroy(Object obj) => Engine.doomed.Add((GameObject)obj);
}

public class GameObject : Object
{
    public string tag = "Untagged";
    public int layer;
    public bool activeSelf { get; private set; } = true;
    public Transform transform;
    internal List<Component> components = new List<Component>();

    public GameObject(string name)
    {
        this.name = name;
        transform = new Transform { gameObject = this };
        Engine.roots.Add(transform);
    }

    public GameObject gameObject => this;

    /// <summary>
    /// No OnEnable or OnDisable messages are sent here, unlike Unity.
    /// </summary>
    public void SetActive(bool value) => activeSelf = value;

    public bool CompareTag(string tag) => this.tag == tag;

    /// <summary>
    /// The transform is not in components here, so GetComponent&lt;Transform&gt;() gives null,
    /// unlike Unity, which returns the transform.
    /// </summary>
    public T GetComponent<T>() => components.OfType<T>().FirstOrDefault();

    public T AddComponent<T>() where T : Component, new() => (T)Attach(new T());

    public static GameObject Find(string name) => Engine.Active().FirstOrDefault(o => o.name == name);

    public static GameObject FindGameObjectWithTag(string tag) => FindGameObjectsWithTag(tag).FirstOrDefault();

    public static GameObject[] FindGameObjectsWithTag(string tag) => Engine.Active().Where(o => o.tag == tag).ToArray();

    internal Component Attach(Component component)
    {
        component.gameObject = this;
        components.Add(component);
        Engine.Send(component, "Awake", null);
        return component;
    }

    internal GameObject Copy(Transform parent)
    {
        GameObject copy = new GameObject(parent == null ? name + "(Clone)" : name) { tag = tag, layer = layer, activeSelf = activeSelf };
        copy.transform.parent = parent;
        copy.transform.localPosition = transform.localPosition;
        copy.transform.localRotation = transform.localRotation;
        copy.transform.localScale = transform.localScale;
        foreach (Component component in components)
        {
            // Components are shallow copies, so their references to objects within the copied
            // hierarchy still point at the originals, whereas Unity remaps them to the clones.
            copy.Attach(component.Copy());
        }
        foreach (Transform child in transform.children)
        {
            child.gameObject.Copy(copy.transform);
        }
        return copy;
    }
}

public class Component : Object
{
    public GameObject gameObject;
    internal bool started;

    public Transform transform => gameObject.transform;

    public override string name
    {
        get { return gameObject.name; }
        set { gameObject.name = value; }
    }

    public T GetComponent<T>() => gameObject.GetComponent<T>();

    internal Component Copy()
    {
        Component copy = (Component)MemberwiseClone();
        copy.started = false;
        return copy;
    }
}

public class MonoBehaviour : Component
{
    public void StartCoroutine(IEnumerator routine) => Engine.Run(routine);

    public static void print(object message) => System.Console.WriteLine(message);
}

public class Transform : Component
{
    public Vector3 localPosition;
    public Quaternion localRotation;
    public Vector3 localScale = new Vector3(1, 1, 1);
    internal List<Transform> children = new List<Transform>();
    Transform parentTransform;

    public Transform parent
    {
        get { return parentTransform; }
        set
        {
            (parentTransform?.children ?? Engine.roots).Remove(this);
            parentTransform = value;
            (value?.children ?? Engine.roots).Add(this);
        }
    }

    public Vector3 position
    {
        get { return parent == null ? localPosition : parent.TransformPoint(localPosition); }
        set { localPosition = parent == null ? value : parent.InverseTransformPoint(value); }
    }

    public Quaternion rotation
    {
        get { return parent == null ? localRotation : parent.rotation * localRotation; }
        set { localRotation = parent == null ? value : Quaternion.Euler(0, 0, value.eulerAngles.z - parent.rotation.eulerAngles.z); }
    }

    public Vector3 eulerAngles => rotation.eulerAngles;

    public Transform GetChild(int index) => children[index];

    internal Vector3 TransformPoint(Vector3 point)
    {
        Vector3 local = localPosition + localRotation * new Vector3(point.x * localScale.x, point.y * localScale.y, point.z * localScale.z);
        return parent == null ? local : parent.TransformPoint(local);
    }

    internal Vector3 InverseTransformPoint(Vector3 point)
    {
        Vector3 local = parent == null ? point : parent.InverseTransformPoint(point);
        Vector3 turned = Quaternion.Euler(0, 0, -localRotation.eulerAngles.z) * (local - localPosition);
        return new Vector3(turned.x / localScale.x, turned.y / localScale.y, turned.z / localScale.z);
    }
}
