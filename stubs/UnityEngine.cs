// Stand-in for Unity's engine (UnityEngine, UnityEngine.UI, UnityEngine.SceneManagement), which no
// registry serves: only the members the game's scripts call, plus Engine, which lets the start do
// the engine's part (register scene builders, load a scene, run a frame). Objects live in one
// static scene; messages are sent by name, as Unity sends them.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Reflection;

namespace UnityEngine {
  public static class Engine {
    public static readonly Dictionary<string, Action> scenes = new Dictionary<string, Action>();
    public static string sceneName;
    internal static string next;
    internal static List<GameObject> scene = new List<GameObject>();
    static List<Invoke> invokes = new List<Invoke>();
    static List<(GameObject obj, float due)> doomed = new List<(GameObject, float)>();
    static HashSet<(BoxCollider2D, BoxCollider2D)> touching = new HashSet<(BoxCollider2D, BoxCollider2D)>();
    class Invoke { public MonoBehaviour who; public string method; public float due, rate; }

    public static IEnumerable<GameObject> Objects => scene.Where(g => g.activeInHierarchy);

    /// <summary>Takes an object and its children out of the scene; a builder does so with a prefab.</summary>
    public static void TakeOut(GameObject go) {
      scene.Remove(go);
      foreach (Transform child in go.transform.children) TakeOut(child.gameObject);
    }

    public static void Reset() {
      scene.Clear(); invokes.Clear(); doomed.Clear(); touching.Clear();
      next = null; Time.timeScale = 1; Time.time = 0;
      Input.touches = new Touch[0]; Input.acceleration = default(Vector3);
      Physics2D.ignored.Clear(); Advertisements.Advertisement.loaded = null;
    }

    /// <summary>Replaces every object by what the scene's builder makes, then wakes the active ones.</summary>
    static void Load(string name) {
      scene.Clear(); invokes.Clear(); doomed.Clear(); touching.Clear();
      sceneName = name;
      scenes[name]();
      foreach (GameObject g in scene.ToList()) if (g.activeInHierarchy) Wake(g, false);
    }

    /// <summary>Runs one frame; tells whether it ended by loading a scene.</summary>
    public static bool Frame() {
      Time.time += Time.deltaTime;
      foreach (MonoBehaviour s in Scripts()) {
        if (!s.started && s.gameObject.activeInHierarchy) { s.started = true; Send(s, "Start"); }
      }
      Physics();
      SendStarted("Update");
      foreach (Invoke i in invokes.ToList()) {
        for (; i.due <= Time.time && scene.Contains(i.who.gameObject); i.due += i.rate) Send(i.who, i.method);
      }
      SendStarted("LateUpdate");
      foreach (var d in doomed.Where(d => d.due <= Time.time).ToList()) {
        doomed.Remove(d);
        d.obj.transform.parent = null;
        TakeOut(d.obj);
      }
      if (next == null) return false;
      string n = next;
      next = null;
      Load(n);
      return true;
    }

    internal static void Destroy(GameObject go, float t) { doomed.Add((go, Time.time + t)); }

    internal static void InvokeRepeating(MonoBehaviour who, string method, float time, float rate) {
      invokes.Add(new Invoke { who = who, method = method, due = Time.time + time, rate = rate });
    }

    /// <summary>Awake (once) and OnEnable for the scripts of an object that joins the scene or is activated.</summary>
    internal static void Wake(GameObject go, bool deep) {
      foreach (MonoBehaviour s in go.components.OfType<MonoBehaviour>().ToList()) {
        if (!s.awoken) { s.awoken = true; Send(s, "Awake"); }
        Send(s, "OnEnable");
      }
      if (deep) foreach (Transform child in go.transform.children.ToList()) if (child.gameObject.activeSelf) Wake(child.gameObject, true);
    }

    static void SendStarted(string message) {
      foreach (MonoBehaviour s in Scripts()) if (s.started && s.gameObject.activeInHierarchy) Send(s, message);
    }

    static List<MonoBehaviour> Scripts() => Objects.SelectMany(g => g.components.OfType<MonoBehaviour>()).ToList();

    static void Send(Component target, string message, object arg = null) {
      MethodInfo method = target.GetType().GetMethod(message, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic);
      if (method == null) return;
      try {
        method.Invoke(target, method.GetParameters().Length == 0 ? null : new[] { arg });
      } catch (TargetInvocationException e) {
        Console.WriteLine(e.InnerException.GetType().Name + ": " + e.InnerException.Message);
      }
    }

    /// <summary>The physics step: trigger messages for box pairs that began or stopped overlapping.</summary>
    static void Physics() {
      var boxes = Objects.SelectMany(g => g.components.OfType<BoxCollider2D>()).ToList();
      var now = new HashSet<(BoxCollider2D, BoxCollider2D)>();
      for (int i = 0; i < boxes.Count; i++) {
        for (int j = i + 1; j < boxes.Count; j++) {
          BoxCollider2D a = boxes[i], b = boxes[j];
          if ((a.isTrigger || b.isTrigger) && !Physics2D.GetIgnoreLayerCollision(a.gameObject.layer, b.gameObject.layer) && a.Overlaps(b)) now.Add((a, b));
        }
      }
      foreach (var (a, b) in now.Except(touching).ToList()) Trigger("OnTriggerEnter2D", a, b);
      foreach (var (a, b) in touching.Except(now).ToList()) {
        if (scene.Contains(a.gameObject) && scene.Contains(b.gameObject)) Trigger("OnTriggerExit2D", a, b);
      }
      touching = now;
    }

    static void Trigger(string message, Collider2D a, Collider2D b) {
      foreach (MonoBehaviour s in a.gameObject.components.OfType<MonoBehaviour>().ToList()) Send(s, message, b);
      foreach (MonoBehaviour s in b.gameObject.components.OfType<MonoBehaviour>().ToList()) Send(s, message, a);
    }
  }

  public class Object {
    string objectName;
    public virtual string name { get { return objectName; } set { objectName = value; } }

    public static T Instantiate<T>(T original, Vector3 position, Quaternion rotation) where T : Object =>
      (T)Instantiate((Object)original, position, rotation);

    /// <summary>
    /// The original must be a GameObject or the cast throws. Unity, unlike this stub, also clones a
    /// component along with its object and returns the cloned component.
    /// </summary>
    public static Object Instantiate(Object original, Vector3 position, Quaternion rotation) {
      GameObject copy = Copy((GameObject)original, null);
      copy.name += "(Clone)";
      copy.transform.position = position;
      copy.transform.rotation = rotation;
      if (copy.activeSelf) Engine.Wake(copy, true);
      return copy;
    }

    static GameObject Copy(GameObject original, Transform parent) {
      GameObject go = new GameObject(original.name) { tag = original.tag, layer = original.layer, activeSelf = original.activeSelf };
      go.transform.parent = parent;
      go.transform.local = original.transform.local;
      go.transform.rotation = original.transform.rotation;
      go.transform.localScale = original.transform.localScale;
      foreach (Component c in original.components.Where(c => !(c is Transform))) {
        Component k = c.Copy();
        k.gameObject = go;
        go.components.Add(k);
      }
      foreach (Transform child in original.transform.children) Copy(child.gameObject, go.transform);
      return go;
    }

    /// <summary>
    /// Only GameObjects are destroyed; a component passed in is ignored. Unity, unlike this stub,
    /// removes that component from its object.
    /// </summary>
    public static void Destroy(Object obj, float t = 0f) {
      if (obj is GameObject go) Engine.Destroy(go, t);
    }
  }

  public class Component : Object {
    public GameObject gameObject { get; internal set; }
    public Transform transform => gameObject.transform;
    public string tag { get { return gameObject.tag; } set { gameObject.tag = value; } }
    public override string name { get { return gameObject.name; } set { gameObject.name = value; } }
    public Component GetComponent(Type type) => gameObject.GetComponent(type);
    public Component GetComponentInChildren(Type type) => gameObject.GetComponentInChildren(type);
    internal virtual Component Copy() => (Component)MemberwiseClone();
  }

  public class Behaviour : Component {}

  public class MonoBehaviour : Behaviour {
    internal bool awoken, started;
    public void InvokeRepeating(string methodName, float time, float repeatRate) => Engine.InvokeRepeating(this, methodName, time, repeatRate);
    internal override Component Copy() {
      MonoBehaviour copy = (MonoBehaviour)base.Copy();
      copy.awoken = copy.started = false;
      return copy;
    }
  }

  public sealed class GameObject : Object {
    public string tag = "Untagged";
    public int layer;
    public readonly Transform transform;
    internal List<Component> components = new List<Component>();
    public bool activeSelf { get; internal set; } = true;
    public bool activeInHierarchy => activeSelf && (transform.parent == null || transform.parent.gameObject.activeInHierarchy);

    public GameObject(string name) {
      this.name = name;
      transform = AddComponent<Transform>();
      Engine.scene.Add(this);
    }

    public T AddComponent<T>() where T : Component, new() {
      T component = new T { gameObject = this };
      components.Add(component);
      return component;
    }

    public Component GetComponent(Type type) => components.FirstOrDefault(type.IsInstanceOfType);

    public Component GetComponentInChildren(Type type) =>
      GetComponent(type) ?? transform.children.Select(c => c.gameObject.GetComponentInChildren(type)).FirstOrDefault(c => c != null);

    /// <summary>
    /// Deactivating sends no OnDisable. Unity, unlike this stub, sends it to the scripts of each
    /// object that stops being active.
    /// </summary>
    public void SetActive(bool value) {
      if (activeSelf == value) return;
      activeSelf = value;
      if (value && activeInHierarchy && Engine.scene.Contains(this)) Engine.Wake(this, true);
    }

    public static GameObject Find(string name) => Engine.Objects.FirstOrDefault(g => g.name == name);
    public static GameObject FindGameObjectWithTag(string tag) => Engine.Objects.FirstOrDefault(g => g.tag == tag);
    public static GameObject[] FindGameObjectsWithTag(string tag) => Engine.Objects.Where(g => g.tag == tag).ToArray();
  }

  /// <summary>Position is in world space and children follow their parent; rotation and scale are the object's own.</summary>
  public class Transform : Component {
    internal Vector3 local;
    Transform parentTransform;
    internal List<Transform> children = new List<Transform>();
    public Quaternion rotation = Quaternion.identity;
    public Vector3 localScale = new Vector3(1, 1, 1);

    /// <summary>
    /// Only the parent's position is added, and its rotation and scale are ignored. In Unity,
    /// unlike this stub, a child's local position turns and scales with its parent.
    /// </summary>
    public Vector3 position {
      get { return parentTransform == null ? local : parentTransform.position + local; }
      set { local = parentTransform == null ? value : value - parentTransform.position; }
    }

    public Transform parent {
      get { return parentTransform; }
      set {
        Vector3 p = position;
        parentTransform?.children.Remove(this);
        parentTransform = value;
        value?.children.Add(this);
        position = p;
      }
    }

    public Vector3 forward => rotation * new Vector3(0, 0, 1);
  }

  public static class Time {
    public static float timeScale = 1;
    public static float time;
    /// <summary>
    /// Every frame advances by a fixed 0.02 seconds before scaling. In Unity, unlike this stub,
    /// deltaTime follows the real time the frame took.
    /// </summary>
    public static float deltaTime => 0.02f * timeScale;
  }

  public static class Debug {
    public static void Log(object message) { Console.WriteLine(message); }
  }

  public struct Vector2 {
    public float x, y;
    public Vector2(float x, float y) { this.x = x; this.y = y; }
    public static Vector2 up => new Vector2(0, 1);
    public float magnitude => (float)Math.Sqrt(x * x + y * y);
    public static Vector2 operator -(Vector2 a, Vector2 b) => new Vector2(a.x - b.x, a.y - b.y);
    public static Vector2 operator *(Vector2 a, float d) => new Vector2(a.x * d, a.y * d);
    public static implicit operator Vector3(Vector2 v) => new Vector3(v.x, v.y, 0);
    public static implicit operator Vector2(Vector3 v) => new Vector2(v.x, v.y);
    public override string ToString() => string.Format(CultureInfo.InvariantCulture, "({0:0.###}, {1:0.###})", x, y);
  }

  public struct Vector3 {
    public float x, y, z;
    public Vector3(float x, float y, float z) { this.x = x; this.y = y; this.z = z; }
    public static Vector3 operator +(Vector3 a, Vector3 b) => new Vector3(a.x + b.x, a.y + b.y, a.z + b.z);
    public static Vector3 operator -(Vector3 a, Vector3 b) => new Vector3(a.x - b.x, a.y - b.y, a.z - b.z);
    public static Vector3 operator *(float d, Vector3 a) => new Vector3(a.x * d, a.y * d, a.z * d);
    public static Vector3 Cross(Vector3 a, Vector3 b) => new Vector3(a.y * b.z - a.z * b.y, a.z * b.x - a.x * b.z, a.x * b.y - a.y * b.x);
    public override string ToString() => string.Format(CultureInfo.InvariantCulture, "({0:0.###}, {1:0.###}, {2:0.###})", x, y, z);
  }

  public struct Quaternion {
    public float x, y, z, w;
    public Quaternion(float x, float y, float z, float w) { this.x = x; this.y = y; this.z = z; this.w = w; }
    public static Quaternion identity => new Quaternion(0, 0, 0, 1);
    public static Vector3 operator *(Quaternion q, Vector3 v) {
      Vector3 u = new Vector3(q.x, q.y, q.z);
      Vector3 t = 2 * Vector3.Cross(u, v);
      return v + q.w * t + Vector3.Cross(u, t);
    }
  }

  public struct Color {
    public float r, g, b, a;
    public Color(float r, float g, float b, float a = 1) { this.r = r; this.g = g; this.b = b; this.a = a; }
    public static Color green => new Color(0, 1, 0);
    public static Color white => new Color(1, 1, 1);
    public override string ToString() => string.Format(CultureInfo.InvariantCulture, "RGBA({0:0.###}, {1:0.###}, {2:0.###}, {3:0.###})", r, g, b, a);
  }

  public static class Mathf {
    public static float Round(float f) => (float)Math.Round(f);
  }

  public static class Random {
    static System.Random random = new System.Random();
    public static float Range(float min, float max) => min + (float)random.NextDouble() * (max - min);
    public static int Range(int min, int max) => random.Next(min, max);

    public static Color ColorHSV(float hueMin, float hueMax, float saturationMin, float saturationMax, float valueMin, float valueMax) {
      float h = Range(hueMin, hueMax), s = Range(saturationMin, saturationMax), v = Range(valueMin, valueMax);
      Func<float, float> channel = n => {
        float k = (n + h * 6) % 6;
        return v - v * s * Math.Max(0, Math.Min(Math.Min(k, 4 - k), 1));
      };
      return new Color(channel(5), channel(3), channel(1));
    }
  }

  public enum TouchPhase { Began, Moved, Stationary, Ended, Canceled }

  public struct Touch {
    public TouchPhase phase;
    public Vector2 position;
  }

  public static class Input {
    public static Touch[] touches = new Touch[0];
    public static Vector3 acceleration;
    public static int touchCount => touches.Length;
    public static Touch GetTouch(int index) => touches[index];
  }

  /// <summary>Screen and world coordinates are the same.</summary>
  public class Camera : Behaviour {
    static Camera mainCamera;
    public static Camera main {
      get {
        if (mainCamera == null) {
          GameObject go = new GameObject("Main Camera");
          Engine.TakeOut(go);
          mainCamera = go.AddComponent<Camera>();
        }
        return mainCamera;
      }
    }
    /// <summary>
    /// Returns the point unchanged. Unity, unlike this stub, maps screen pixels through the
    /// camera's projection.
    /// </summary>
    public Vector3 ScreenToWorldPoint(Vector3 position) => position;
  }

  public class Collider2D : Behaviour {
    public bool isTrigger;
    public Vector2 offset;
  }

  /// <summary>A box of size around the object's position plus offset.</summary>
  public class BoxCollider2D : Collider2D {
    /// <summary>
    /// The box ignores the object's scale and rotation. In Unity, unlike this stub, both change the
    /// collider's shape.
    /// </summary>
    public Vector2 size = new Vector2(1, 1);
    Vector2 centre => new Vector2(transform.position.x + offset.x, transform.position.y + offset.y);
    internal bool Holds(Vector2 p) => Math.Abs(p.x - centre.x) <= size.x / 2 && Math.Abs(p.y - centre.y) <= size.y / 2;
    internal bool Overlaps(BoxCollider2D o) =>
      Math.Abs(centre.x - o.centre.x) < (size.x + o.size.x) / 2 && Math.Abs(centre.y - o.centre.y) < (size.y + o.size.y) / 2;
  }

  public struct RaycastHit2D {
    public Collider2D collider;
    public Transform transform;
  }

  public static class Physics2D {
    internal static HashSet<(int, int)> ignored = new HashSet<(int, int)>();

    /// <summary>
    /// The direction is ignored, and the first box holding the origin counts as hit. Unity, unlike
    /// this stub, casts a ray along the direction and returns the nearest hit.
    /// </summary>
    public static RaycastHit2D Raycast(Vector2 origin, Vector2 direction) {
      BoxCollider2D hit = Engine.Objects.SelectMany(g => g.components.OfType<BoxCollider2D>()).FirstOrDefault(b => b.Holds(origin));
      return new RaycastHit2D { collider = hit, transform = hit?.transform };
    }

    public static void IgnoreLayerCollision(int layer1, int layer2, bool ignore = true) {
      if (ignore) ignored.Add((Math.Min(layer1, layer2), Math.Max(layer1, layer2)));
      else ignored.Remove((Math.Min(layer1, layer2), Math.Max(layer1, layer2)));
    }

    public static bool GetIgnoreLayerCollision(int layer1, int layer2) => ignored.Contains((Math.Min(layer1, layer2), Math.Max(layer1, layer2)));
  }

  public enum ForceMode2D { Force, Impulse }

  /// <summary>Forces change velocity and spin (mass 1); nothing moves the body by itself.</summary>
  public class Rigidbody2D : Component {
    public Vector2 velocity;
    public float angularVelocity;
    /// <summary>
    /// The mode and mass are ignored, and the force is added straight to velocity. In Unity, unlike
    /// this stub, Force mode scales by the physics step and both modes divide by mass.
    /// </summary>
    public void AddForce(Vector2 force, ForceMode2D mode = ForceMode2D.Force) { velocity = new Vector2(velocity.x + force.x, velocity.y + force.y); }
    public void AddTorque(float torque, ForceMode2D mode = ForceMode2D.Force) { angularVelocity += torque; }
  }

  public class BuoyancyEffector2D : Behaviour {
    public float flowMagnitude;
  }

  /// <summary>No sound is made; a source only knows whether it is playing.</summary>
  public class AudioSource : Behaviour {
    public bool isPlaying { get; private set; }
    public void Play() { isPlaying = true; }
    public void Pause() { isPlaying = false; }
  }

  public class Material : Object {
    public Color color = Color.white;
  }

  public class Renderer : Component {
    Material ownMaterial;
    public Material material => ownMaterial ?? (ownMaterial = new Material());
    internal override Component Copy() {
      Renderer copy = (Renderer)base.Copy();
      copy.ownMaterial = new Material { color = material.color };
      return copy;
    }
  }

  /// <summary>Art is not shipped: a sprite is a blank placeholder with a name.</summary>
  public class Sprite : Object {}

  public static class PlayerPrefs {
    /// <summary>
    /// Values live only in memory and are lost when the program ends. Unity, unlike this stub,
    /// keeps them between runs.
    /// </summary>
    static Dictionary<string, object> prefs = new Dictionary<string, object>();
    public static int GetInt(string key, int defaultValue = 0) => prefs.TryGetValue(key, out object v) && v is int i ? i : defaultValue;
    public static float GetFloat(string key, float defaultValue = 0f) => prefs.TryGetValue(key, out object v) && v is float f ? f : defaultValue;
    public static string GetString(string key, string defaultValue = "") => prefs.TryGetValue(key, out object v) && v is string s ? s : defaultValue;
    public static void SetInt(string key, int value) { prefs[key] = value; }
    public static void SetFloat(string key, float value) { prefs[key] = value; }
    public static void SetString(string key, string value) { prefs[key] = value; }
    public static void DeleteAll() { prefs.Clear(); }
  }
}

namespace UnityEngine.UI {
  public class Text : Behaviour {
    public string text = "";
    public Color color = Color.white;
  }

  public class Image : Behaviour {
    public Sprite sprite;
  }
}

namespace UnityEngine.SceneManagement {
  public static class SceneManager {
    /// <summary>The scene replaces the current one at the end of the frame.</summary>
    public static void LoadScene(string sceneName) { Engine.next = sceneName; }
  }
}
