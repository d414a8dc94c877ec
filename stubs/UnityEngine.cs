// Stand-in for the Unity engine (UnityEngine), not the engine itself: objects, components and the
// frame loop as plain state, with no renderer, audio or collision solver. The host drives it with
// Engine.Step.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine;

public class Object
{
    internal bool dead;
    static List<(GameObject g, float due)> destroys = new();
    public virtual string name { get; set; }

    static bool Alive(Object o) => !ReferenceEquals(o, null) && !o.dead;
    // A destroyed object equals null, as in Unity.
    public static bool operator ==(Object a, Object b) => Alive(a) ? ReferenceEquals(a, b) : !Alive(b);
    public static bool operator !=(Object a, Object b) => !(a == b);

    /// <summary>
    /// Components are copied field by field, so references into the original's hierarchy still
    /// point there, while Unity repoints them at the copy; Awake also waits for the next frame
    /// here, where Unity calls it at once.
    /// </summary>
    public static Object Instantiate(Object original) => ((GameObject)original).Clone(null);
    public static Object Instantiate(Object original, Vector3 position, Quaternion rotation)
    {
        GameObject copy = ((GameObject)original).Clone(null);
        copy.transform.position = position;
        copy.transform.rotation = rotation;
        return copy;
    }
    // Only GameObjects are destroyed here; it is done at the end of the frame.
    public static void Destroy(Object o, float t = 0)
    {
        if (o != null) destroys.Add(((GameObject)o, Engine.time + t));
    }
    public static void DontDestroyOnLoad(Object target) => ((GameObject)target).keep = true;
    public static T[] FindObjectsOfType<T>() where T : Component =>
        Engine.objects.Where(g => g.active).SelectMany(g => g.components.OfType<T>()).ToArray();

    internal static void DestroyDue()
    {
        foreach (var d in destroys.Where(d => d.due <= Engine.time).ToList())
        {
            destroys.Remove(d);
            d.g.Kill();
        }
    }
    internal Object Copy() => (Object)MemberwiseClone();
}

public class GameObject : Object
{
    internal List<Component> components = new();
    internal bool keep;
    public Transform transform;
    public string tag = "Untagged";
    public bool activeSelf { get; private set; } = true;

    public GameObject(string name)
    {
        this.name = name;
        transform = AddComponent<Transform>();
        Engine.objects.Add(this);
    }
    internal bool active => activeSelf && (transform.parent == null || transform.parent.gameObject.active);
    public void SetActive(bool value) => activeSelf = value;
    /// <summary>
    /// No Awake runs when a component is added here; the frame loop gives it Awake and Start on the
    /// next frame, while Unity calls Awake inside AddComponent.
    /// </summary>
    public T AddComponent<T>() where T : Component, new()
    {
        T c = new T();
        c.gameObject = this;
        components.Add(c);
        return c;
    }
    public T GetComponent<T>() where T : Component => components.OfType<T>().FirstOrDefault();
    public void SendMessage(string methodName, object value = null)
    {
        // A message that no behaviour handles passes silently here, where Unity logs an error
        // unless told not to require a receiver.
        foreach (MonoBehaviour b in components.OfType<MonoBehaviour>().ToArray()) b.Call(methodName, value);
    }
    /// <summary>
    /// Names are matched whole, while Unity's Find also takes a path with slashes.
    /// </summary>
    public static GameObject Find(string name) => Engine.objects.FirstOrDefault(g => g.active && g.name == name);
    public static GameObject[] FindGameObjectsWithTag(string tag) =>
        Engine.objects.Where(g => g.active && g.tag == tag).ToArray();

    internal GameObject Clone(Transform parent)
    {
        GameObject copy = new GameObject(name) { tag = tag, activeSelf = activeSelf };
        copy.transform.position = transform.position;
        copy.transform.rotation = transform.rotation;
        copy.transform.localScale = transform.localScale;
        copy.transform.parent = parent;
        foreach (Component c in components.Where(c => !(c is Transform)))
        {
            Component k = (Component)c.Copy();
            k.gameObject = copy;
            copy.components.Add(k);
        }
        foreach (Transform child in transform.children.ToArray()) child.gameObject.Clone(copy.transform);
        return copy;
    }
    // Takes an asset out of the scene: it is neither run nor found, and survives loads.
    internal void Unlist()
    {
        Engine.objects.Remove(this);
        foreach (Transform child in transform.children) child.gameObject.Unlist();
    }
    internal void Kill()
    {
        // No OnDestroy message is sent here, unlike Unity.
        dead = true;
        Engine.objects.Remove(this);
        foreach (Component c in components) c.dead = true;
        foreach (Transform child in transform.children) child.gameObject.Kill();
    }
}

public class Component : Object
{
    public GameObject gameObject;
    public Transform transform => gameObject.transform;
    public override string name { get => gameObject.name; set => gameObject.name = value; }
    public T GetComponent<T>() where T : Component => gameObject.GetComponent<T>();
    /// <summary>
    /// Inactive children are searched too, while Unity by default returns only components on active
    /// objects.
    /// </summary>
    public T GetComponentInChildren<T>() where T : Component =>
        GetComponent<T>() ?? transform.children.Select(c => c.GetComponentInChildren<T>()).FirstOrDefault(c => c != null);
    public void SendMessage(string methodName, object value = null) => gameObject.SendMessage(methodName, value);
}

public class MonoBehaviour : Component
{
    internal bool awoken, started;
    public void Invoke(string methodName, float time) => InvokeRepeating(methodName, time, 0);
    public void InvokeRepeating(string methodName, float time, float repeatRate) =>
        Engine.invokes.Add((this, methodName, Engine.time + time, repeatRate));
    // Messages are found by name, private ones too.
    internal void Call(string methodName, object value = null)
    {
        MethodInfo m = GetType().GetMethod(methodName, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic);
        if (m != null) m.Invoke(this, m.GetParameters().Length == 0 ? null : new[] { value });
    }
}

// Children are kept for FindChild, GetComponentInChildren and Instantiate; they don't move with
// their parent, so local angles are the world ones.
public class Transform : Component
{
    public Vector3 position;
    public Quaternion rotation = Quaternion.identity;
    public Vector3 localScale = Vector3.one;
    internal List<Transform> children = new();
    Transform parentTransform;
    public Transform parent
    {
        get => parentTransform;
        set
        {
            parentTransform?.children.Remove(this);
            parentTransform = value;
            value?.children.Add(this);
        }
    }
    public Vector3 eulerAngles { get => rotation.eulerAngles; set => rotation = Quaternion.Euler(value); }
    public Vector3 localEulerAngles { get => eulerAngles; set => eulerAngles = value; }
    public Vector3 forward { get => rotation * Vector3.forward; set => rotation = Quaternion.LookRotation(value); }
    public Vector3 up => rotation * Vector3.up;
    public void LookAt(Transform target) => forward = target.position - position;
    public Transform FindChild(string name) => children.FirstOrDefault(c => c.name == name);
}

public struct Vector3
{
    public float x, y, z;
    public Vector3(float x, float y, float z)
    {
        this.x = x;
        this.y = y;
        this.z = z;
    }
    public static Vector3 zero => new Vector3(0, 0, 0);
    public static Vector3 one => new Vector3(1, 1, 1);
    public static Vector3 forward => new Vector3(0, 0, 1);
    public static Vector3 up => new Vector3(0, 1, 0);
    public float magnitude => (float)Math.Sqrt(x * x + y * y + z * z);
    public Vector3 normalized => magnitude > 0 ? this * (1 / magnitude) : zero;
    public static Vector3 operator +(Vector3 a, Vector3 b) => new Vector3(a.x + b.x, a.y + b.y, a.z + b.z);
    public static Vector3 operator -(Vector3 a, Vector3 b) => new Vector3(a.x - b.x, a.y - b.y, a.z - b.z);
    public static Vector3 operator -(Vector3 a) => a * -1;
    public static Vector3 operator *(Vector3 a, float d) => new Vector3(a.x * d, a.y * d, a.z * d);
    public static float Distance(Vector3 a, Vector3 b) => (a - b).magnitude;
    public static Vector3 Lerp(Vector3 a, Vector3 b, float t) => a + (b - a) * Mathf.Clamp01(t);
}

// Unity's convention: left-handed, Y up, Euler angles applied Z, then X, then Y.
public struct Quaternion
{
    public float x, y, z, w;
    public Quaternion(float x, float y, float z, float w)
    {
        this.x = x;
        this.y = y;
        this.z = z;
        this.w = w;
    }
    public static Quaternion identity => new Quaternion(0, 0, 0, 1);
    static Quaternion Axis(float x, float y, float z, float degrees)
    {
        float h = degrees * Mathf.Deg2Rad / 2, s = (float)Math.Sin(h);
        return new Quaternion(x * s, y * s, z * s, (float)Math.Cos(h));
    }
    public static Quaternion Euler(Vector3 e) => Axis(0, 1, 0, e.y) * Axis(1, 0, 0, e.x) * Axis(0, 0, 1, e.z);
    public Vector3 eulerAngles
    {
        get
        {
            float ex = (float)Math.Asin(Math.Clamp(2 * (w * x - y * z), -1, 1));
            float ey = (float)Math.Atan2(2 * (x * z + w * y), 1 - 2 * (x * x + y * y));
            float ez = (float)Math.Atan2(2 * (x * y + w * z), 1 - 2 * (x * x + z * z));
            return new Vector3(Degrees(ex), Degrees(ey), Degrees(ez));
        }
    }
    static float Degrees(float radians) => (radians * Mathf.Rad2Deg % 360 + 360) % 360;
    public static Quaternion LookRotation(Vector3 forward)
    {
        Vector3 f = forward.normalized;
        return Euler(new Vector3((float)-Math.Asin(f.y) * Mathf.Rad2Deg, (float)Math.Atan2(f.x, f.z) * Mathf.Rad2Deg, 0));
    }
    public static Quaternion RotateTowards(Quaternion from, Quaternion to, float maxDegreesDelta)
    {
        float d = from.x * to.x + from.y * to.y + from.z * to.z + from.w * to.w;
        if (d < 0) to = new Quaternion(-to.x, -to.y, -to.z, -to.w);
        float th = (float)Math.Acos(Math.Min(Math.Abs(d), 1)), angle = th * 2 * Mathf.Rad2Deg;
        if (angle <= maxDegreesDelta) return to;
        float t = maxDegreesDelta / angle, s = (float)Math.Sin(th);
        float a = (float)Math.Sin((1 - t) * th) / s, b = (float)Math.Sin(t * th) / s;
        return new Quaternion(a * from.x + b * to.x, a * from.y + b * to.y, a * from.z + b * to.z, a * from.w + b * to.w);
    }
    public static Quaternion operator *(Quaternion a, Quaternion b) => new Quaternion(
        a.w * b.x + a.x * b.w + a.y * b.z - a.z * b.y,
        a.w * b.y + a.y * b.w + a.z * b.x - a.x * b.z,
        a.w * b.z + a.z * b.w + a.x * b.y - a.y * b.x,
        a.w * b.w - a.x * b.x - a.y * b.y - a.z * b.z);
    public static Vector3 operator *(Quaternion q, Vector3 v)
    {
        Vector3 u = new Vector3(q.x, q.y, q.z), t = Cross(u, v) * 2;
        return v + t * q.w + Cross(u, t);
    }
    static Vector3 Cross(Vector3 a, Vector3 b) => new Vector3(a.y * b.z - a.z * b.y, a.z * b.x - a.x * b.z, a.x * b.y - a.y * b.x);
}

public struct Color
{
    public float r, g, b, a;
    public Color(float r, float g, float b, float a = 1)
    {
        this.r = r;
        this.g = g;
        this.b = b;
        this.a = a;
    }
    public static Color red => new Color(1, 0, 0);
    public static Color green => new Color(0, 1, 0);
    public static Color yellow => new Color(1, 0.92f, 0.016f);
    public static Color operator *(Color c, float f) => new Color(c.r * f, c.g * f, c.b * f, c.a * f);
    public static Color Lerp(Color x, Color y, float t) =>
        new Color(Mathf.Lerp(x.r, y.r, t), Mathf.Lerp(x.g, y.g, t), Mathf.Lerp(x.b, y.b, t), Mathf.Lerp(x.a, y.a, t));
}

public static class Mathf
{
    public const float Deg2Rad = (float)Math.PI / 180, Rad2Deg = 180 / (float)Math.PI;
    public static float Clamp01(float t) => Math.Clamp(t, 0, 1);
    public static float Lerp(float a, float b, float t) => a + (b - a) * Clamp01(t);
}

public static class Random
{
    static System.Random random = new System.Random();
    public static int Range(int min, int max) => random.Next(min, max);
}

public static class Time
{
    public static float deltaTime, unscaledDeltaTime = 0.02f, timeScale = 1;
}

public static class Debug
{
    public static void Log(object message) => Console.WriteLine(message);
}

public static class Application
{
    public static string loadedLevelName = "";
    public static void Quit() => Debug.Log("Application quit");
    // Destroys every object that DontDestroyOnLoad does not keep; the host then builds the scene.
    public static void LoadLevel(string name)
    {
        // Objects are killed at once here, while Unity completes a load in the next frame.
        foreach (GameObject g in Engine.objects.Where(g => g.transform.parent == null && !g.keep).ToList()) g.Kill();
        loadedLevelName = name;
        Debug.Log("Loaded scene " + name);
    }
}

public static class PlayerPrefs
{
    /// <summary>
    /// Values last only as long as the process, while Unity saves PlayerPrefs between runs; only
    /// ints are kept.
    /// </summary>
    static Dictionary<string, int> ints = new();
    public static int GetInt(string key, int defaultValue = 0) => ints.TryGetValue(key, out int v) ? v : defaultValue;
    public static void SetInt(string key, int value) => ints[key] = value;
}

public static class Resources
{
    static Dictionary<string, GameObject> assets = new();
    // The host registers an asset under its path, as the project's Resources folder would hold it.
    public static void Add(string path, GameObject asset)
    {
        asset.Unlist();
        assets[path] = asset;
    }
    // Missing art is a blank placeholder named after its path.
    public static Object Load(string path)
    {
        // Unity's Resources.Load gives null for a missing path instead.
        if (!assets.ContainsKey(path)) Add(path, new GameObject(path));
        return assets[path];
    }
}

public class Rigidbody : Component
{
    public Vector3 velocity, centerOfMass;
    // Taken and dropped: there is no collision solver to push against.
    public void AddForce(Vector3 force) { }
}

public class Texture : Object { }

public class Material : Object
{
    Dictionary<string, Texture> textures = new();
    public Color color = new Color(1, 1, 1);
    public void SetTexture(string name, Texture value) => textures[name] = value;
    public Texture GetTexture(string name) => textures[name];
}

public class Renderer : Component
{
    public Material material = new Material();
}

public class SpriteRenderer : Renderer
{
    public Color color = new Color(1, 1, 1);
}

public class LensFlare : Component
{
    public Color color = new Color(1, 1, 1);
}

// Keeps the state it was last told to play.
public class Animator : Component
{
    public string state;
    public float speed = 1;
    public void Play(string stateName) => state = stateName;
    public void CrossFade(string stateName, float transitionDuration) => state = stateName;
}

// The host's frame loop: frames of 0.02 s, as DESIGN.md describes them.
public static class Engine
{
    internal static List<GameObject> objects = new();
    internal static List<(MonoBehaviour b, string method, float due, float rate)> invokes = new();
    internal static float time;

    public static void Step(float seconds)
    {
        for (int i = 0; i < Math.Round(seconds / 0.02f); i++) Frame();
    }
    static void Frame()
    {
        Time.deltaTime = Time.unscaledDeltaTime * Time.timeScale;
        time += Time.deltaTime;
        MonoBehaviour[] live = Object.FindObjectsOfType<MonoBehaviour>();
        foreach (MonoBehaviour b in live.Where(b => !b.awoken))
        {
            b.awoken = true;
            b.Call("Awake");
        }
        foreach (MonoBehaviour b in live.Where(b => !b.started))
        {
            b.started = true;
            b.Call("Start");
        }
        // FixedUpdate and the velocity step run exactly once per frame here, while Unity runs them
        // on its own fixed step, zero or more times a frame.
        Run(live, "FixedUpdate");
        foreach (Rigidbody r in Object.FindObjectsOfType<Rigidbody>()) r.transform.position += r.velocity * Time.deltaTime;
        Run(live, "Update");
        foreach (var v in invokes.Where(v => v.due <= time).ToList())
        {
            invokes.Remove(v);
            if (v.b == null) continue;
            if (v.rate > 0) invokes.Add((v.b, v.method, v.due + v.rate, v.rate));
            v.b.Call(v.method);
        }
        Run(live, "LateUpdate");
        Object.DestroyDue();
    }
    static void Run(MonoBehaviour[] live, string method)
    {
        foreach (MonoBehaviour b in live) if (b != null && b.gameObject.active) b.Call(method);
    }
}
