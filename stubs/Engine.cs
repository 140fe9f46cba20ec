// Stand-in of the Unity engine, not the engine itself: the types and members the game's scripts call,
// a frame loop, box physics, and a screen that prints what the game does as lines on standard output.
using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;

namespace UnityEngine {
	public static class Engine {
		public static Dictionary<string, Action> scenes = new Dictionary<string, Action>();
		public static List<GameObject> objects = new List<GameObject>();
		public static bool quit;
		// Physics steps in a frame: none in a frame shorter than the step, two in a frame twice as long.
		public static int fixedSteps = 1;
		internal static string pending;
		internal static float time;
		static List<(MonoBehaviour, IEnumerator, float)> routines = new List<(MonoBehaviour, IEnumerator, float)>();
		internal static List<(GameObject, float)> doomed = new List<(GameObject, float)>();
		static HashSet<(Collider, Collider)> touching = new HashSet<(Collider, Collider)>();
		
		public static void Frame () {
			List<MonoBehaviour> behaviours = All<MonoBehaviour>();
			foreach(MonoBehaviour b in behaviours){
				if(!b.started && b.gameObject.activeInHierarchy){
					b.started = true;
					Invoke(b, "Start", null);
				}
			}
			foreach(string method in new[]{ "Update" }.Concat(Enumerable.Repeat("FixedUpdate", fixedSteps))){
				foreach(MonoBehaviour b in behaviours){
					if(b.started && b.gameObject.activeInHierarchy){
						Invoke(b, method, null);
					}
				}
			}
			Physics();
			time += Time.deltaTime;
			foreach(var r in routines.ToList()){
				if(r.Item3 <= time + 0.001f){
					routines.Remove(r);
					if(r.Item1.gameObject.activeInHierarchy){
						Run(r.Item1, r.Item2);
					}
				}
			}
			if(pending != null){
				Load();
			}
			foreach(var d in doomed.ToList()){
				if(d.Item2 <= time + 0.001f){
					doomed.Remove(d);
					Remove(d.Item1);
				}
			}
			Input.key = KeyCode.None;
			Input.touchCount = 0;
		}
		
		static void Load () {
			foreach(GameObject g in objects.ToList()){
				if(!Kept(g)){
					Remove(g);
				}
			}
			Application.loadedLevelName = pending;
			pending = null;
			Print("scene " + Application.loadedLevelName);
			scenes[Application.loadedLevelName]();
			foreach(MonoBehaviour b in All<MonoBehaviour>()){
				Invoke(b, "OnLevelWasLoaded", null);
			}
		}
		
		static bool Kept (GameObject g) {
			return g.keep || g.transform.parent != null && Kept(g.transform.parent.gameObject);
		}
		
		static void Remove (GameObject g) {
			g.destroyed = true;
			objects.Remove(g);
			foreach(Transform child in g.transform.children.ToList()){
				Remove(child.gameObject);
			}
			g.transform.parent = null;
		}
		
		/// <summary>
		/// Runs once per frame after all FixedUpdate calls, whatever fixedSteps is, unlike Unity,
		/// which simulates physics in each fixed step.
		/// </summary>
		static void Physics () {
			foreach(Rigidbody body in All<Rigidbody>()){
				body.velocity += new Vector3(0, -9.81f, 0) * Time.deltaTime;
				body.transform.position += body.velocity * Time.deltaTime;
			}
			List<Collider> colliders = All<Collider>();
			HashSet<(Collider, Collider)> now = new HashSet<(Collider, Collider)>();
			for(int i = 0; i < colliders.Count; i++){
				for(int j = i + 1; j < colliders.Count; j++){
					Collider a = colliders[i], b = colliders[j];
					Vector3 d = a.transform.position - b.transform.position;
					Vector3 s = (a.size + b.size) * 0.5f;
					// Boxes are compared as axis-aligned and unrotated here, whereas Unity's box
					// colliders turn with their transform.
					if(Math.Abs(d.x) > s.x || Math.Abs(d.y) > s.y || Math.Abs(d.z) > s.z){
						continue;
					}
					bool trigger = a.isTrigger || b.isTrigger;
					if(!trigger){
						Rest(a, b);
						Rest(b, a);
					}
					now.Add((a, b));
					if(touching.Contains((a, b))){
						continue;
					}
					// Any overlapping pair gets an enter message here, with or without a
					// Rigidbody, which Unity requires on one of the two; unlike Unity, no Stay or
					// Exit messages are ever sent.
					string method = trigger ? "OnTriggerEnter" : "OnCollisionEnter";
					object hit = new Collision{ contacts = new[]{ new ContactPoint{ point = Vector3.Lerp(a.transform.position, b.transform.position, 0.5f) } } };
					Send(a.gameObject, method, trigger ? b : hit);
					Send(b.gameObject, method, trigger ? a : hit);
				}
			}
			touching = now;
		}
		
		// A falling body comes to rest on what it lands on, and is pushed out sideways from what it hits beside it.
		static void Rest (Collider a, Collider b) {
			Rigidbody body = a.GetComponent<Rigidbody>();
			Vector3 p = a.transform.position, q = b.transform.position;
			if(body == null){
				return;
			}
			if(p.y > q.y + b.size.y * 0.5f){
				p.y = q.y + (a.size.y + b.size.y) * 0.5f;
				body.velocity = Vector3.zero;
			}else{
				p.x = q.x + Math.Sign(p.x - q.x) * (a.size.x + b.size.x) * 0.5f;
			}
			a.transform.position = p;
		}
		
		static List<T> All<T> () {
			return objects.Where(g => g.activeInHierarchy).SelectMany(g => g.components.OfType<T>()).ToList();
		}
		
		internal static bool Send (GameObject g, string method, object arg) {
			bool received = false;
			foreach(Component c in g.components.ToList()){
				received |= Invoke(c, method, arg);
			}
			return received;
		}
		
		static bool Invoke (Component c, string method, object arg) {
			MethodInfo m = c.GetType().GetMethod(method, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic);
			if(m == null){
				return false;
			}
			m.Invoke(c, m.GetParameters().Length == 0 ? null : new[]{ arg });
			return true;
		}
		
		internal static void Run (MonoBehaviour owner, IEnumerator routine) {
			if(routine.MoveNext()){
				WaitForSeconds wait = routine.Current as WaitForSeconds;
				// A yield of anything but WaitForSeconds, null included, resumes at the end of
				// this same frame here, while Unity resumes it in the next frame.
				routines.Add((owner, routine, time + (wait == null ? 0 : wait.seconds)));
			}
		}
		
		internal static void Print (string line) {
			Console.WriteLine(line);
		}
	}
	
	public class Object {
		public string name;
		internal bool destroyed;
		
		public static implicit operator bool (Object o) {
			return o != null && !o.destroyed;
		}
		
		public static Object Instantiate (Object original, Vector3 position, Quaternion rotation) {
			Dictionary<Object, Object> copies = new Dictionary<Object, Object>();
			GameObject g = ((GameObject)original).Copy(copies, null);
			g.name += "(Clone)";
			g.transform.position = position;
			g.transform.rotation = rotation;
			// References inside the copy are pointed at the copy's own parts.
			foreach(MonoBehaviour b in copies.Values.OfType<MonoBehaviour>()){
				for(Type t = b.GetType(); t != typeof(MonoBehaviour); t = t.BaseType){
					foreach(FieldInfo f in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly)){
						object v = f.GetValue(b);
						if(v is Object o && copies.ContainsKey(o)){
							f.SetValue(b, copies[o]);
						}else if(v is Object[] list){
							Array a = (Array)list.Clone();
							for(int i = 0; i < list.Length; i++){
								if(list[i] != null && copies.ContainsKey(list[i])){
									a.SetValue(copies[list[i]], i);
								}
							}
							f.SetValue(b, a);
						}
					}
				}
			}
			return g;
		}
		
		internal Object Clone () {
			return (Object)MemberwiseClone();
		}
		
		public static void Destroy (Object obj, float t = 0) {
			// Only a GameObject can be destroyed here: a component fails the cast and throws,
			// while Unity removes just that component.
			Engine.doomed.Add(((GameObject)obj, Engine.time + t));
		}
		
		/// <summary>
		/// Takes only a GameObject here; Unity also accepts a component and keeps its object.
		/// </summary>
		public static void DontDestroyOnLoad (Object target) {
			((GameObject)target).keep = true;
		}
	}
	
	public class GameObject : Object {
		public string tag = "Untagged";
		public Transform transform;
		internal List<Component> components = new List<Component>();
		internal bool active = true;
		internal bool keep;
		
		public GameObject (string name) {
			this.name = name;
			Engine.objects.Add(this);
			transform = AddComponent<Transform>();
		}
		
		public GameObject gameObject { get { return this; } }
		public bool activeInHierarchy { get { return !destroyed && active && (transform.parent == null || transform.parent.gameObject.activeInHierarchy); } }
		
		public void SetActive (bool value) {
			if(active != value){
				Engine.Print((value ? "shown " : "hidden ") + name);
			}
			active = value;
		}
		
		public T GetComponent<T> () where T : Component {
			return components.OfType<T>().FirstOrDefault();
		}
		
		public T AddComponent<T> () where T : Component, new() {
			T c = new T();
			c.gameObject = this;
			components.Add(c);
			return c;
		}
		
		public void SendMessage (string method, object arg = null) {
			if(!Engine.Send(this, method, arg)){
				Engine.Print("SendMessage " + method + " has no receiver on " + name);
			}
		}
		
		public static GameObject Find (string name) {
			return Engine.objects.FirstOrDefault(g => g.activeInHierarchy && g.name == name);
		}
		
		internal GameObject Copy (Dictionary<Object, Object> copies, Transform parent) {
			GameObject g = new GameObject(name);
			g.tag = tag;
			g.active = active;
			g.transform.parent = parent;
			g.transform.localPosition = transform.localPosition;
			g.transform.rotation = transform.rotation;
			copies[this] = g;
			copies[transform] = g.transform;
			foreach(Component c in components.Where(c => c != transform)){
				Component k = (Component)c.Clone();
				k.gameObject = g;
				if(k is MonoBehaviour b){
					b.started = false;
				}
				g.components.Add(k);
				copies[c] = k;
			}
			foreach(Transform child in transform.children){
				child.gameObject.Copy(copies, g.transform);
			}
			return g;
		}
	}
	
	public class Component : Object {
		public GameObject gameObject;
		public Transform transform { get { return gameObject.transform; } }
		public string tag { get { return gameObject.tag; } }
		
		public T GetComponent<T> () where T : Component {
			return gameObject.GetComponent<T>();
		}
		
		public void SendMessage (string method, object arg = null) {
			gameObject.SendMessage(method, arg);
		}
	}
	
	public class MonoBehaviour : Component {
		internal bool started;
		
		public void StartCoroutine (IEnumerator routine) {
			Engine.Run(this, routine);
		}
		
		public void StartCoroutine (string method, object arg) {
			StartCoroutine((IEnumerator)GetType().GetMethod(method, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic).Invoke(this, new[]{ arg }));
		}
	}
	
	public class WaitForSeconds {
		internal float seconds;
		
		public WaitForSeconds (float seconds) {
			this.seconds = seconds;
		}
	}
	
	public class Transform : Component, IEnumerable {
		internal List<Transform> children = new List<Transform>();
		internal Vector3 localPosition;
		Transform parentTransform;
		public Quaternion rotation = Quaternion.identity;
		
		public Transform parent {
			get { return parentTransform; }
			set {
				if(parentTransform != null){
					parentTransform.children.Remove(this);
				}
				parentTransform = value;
				if(value != null){
					value.children.Add(this);
				}
			}
		}
		public Vector3 position {
			// World position is the parent's position plus the local one, ignoring the parent's
			// rotation, which Unity applies.
			get { return parent == null ? localPosition : parent.position + localPosition; }
			set { localPosition = parent == null ? value : value - parent.position; }
		}
		public Vector3 eulerAngles { set { rotation = Quaternion.Euler(value.x, value.y, value.z); } }
		public Vector3 forward { get { return rotation * Vector3.forward; } }
		public Vector3 right { get { return rotation * new Vector3(1, 0, 0); } }
		
		public void Translate (Vector3 translation) {
			position += rotation * translation;
		}
		
		public void Rotate (Vector3 eulers) {
			rotation = rotation * Quaternion.Euler(eulers.x, eulers.y, eulers.z);
		}
		
		public IEnumerator GetEnumerator () {
			return children.ToList().GetEnumerator();
		}
	}
	
	public struct Vector3 {
		public float x, y, z;
		
		public Vector3 (float x, float y, float z) {
			this.x = x;
			this.y = y;
			this.z = z;
		}
		
		public static Vector3 zero { get { return new Vector3(0, 0, 0); } }
		public static Vector3 forward { get { return new Vector3(0, 0, 1); } }
		public static Vector3 operator + (Vector3 a, Vector3 b) { return new Vector3(a.x + b.x, a.y + b.y, a.z + b.z); }
		public static Vector3 operator - (Vector3 a, Vector3 b) { return new Vector3(a.x - b.x, a.y - b.y, a.z - b.z); }
		public static Vector3 operator - (Vector3 a) { return new Vector3(-a.x, -a.y, -a.z); }
		public static Vector3 operator * (Vector3 a, float d) { return new Vector3(a.x * d, a.y * d, a.z * d); }
		
		public static float Distance (Vector3 a, Vector3 b) {
			Vector3 d = a - b;
			return MathF.Sqrt(d.x * d.x + d.y * d.y + d.z * d.z);
		}
		
		public static Vector3 Lerp (Vector3 a, Vector3 b, float t) {
			return a + (b - a) * Mathf.Clamp01(t);
		}
		
		public override string ToString () {
			return "(" + x.ToString("F2") + ", " + y.ToString("F2") + ", " + z.ToString("F2") + ")";
		}
	}
	
	public struct Vector4 {
		public float x, y, z, w;
		
		public Vector4 (float x, float y, float z, float w) {
			this.x = x;
			this.y = y;
			this.z = z;
			this.w = w;
		}
		
		public static float Distance (Vector4 a, Vector4 b) {
			return MathF.Sqrt((a.x - b.x) * (a.x - b.x) + (a.y - b.y) * (a.y - b.y) + (a.z - b.z) * (a.z - b.z) + (a.w - b.w) * (a.w - b.w));
		}
		
		public static Vector4 Lerp (Vector4 a, Vector4 b, float t) {
			t = Mathf.Clamp01(t);
			return new Vector4(a.x + (b.x - a.x) * t, a.y + (b.y - a.y) * t, a.z + (b.z - a.z) * t, a.w + (b.w - a.w) * t);
		}
	}
	
	public struct Color {
		public float r, g, b, a;
		
		public Color (float r, float g, float b, float a) {
			this.r = r;
			this.g = g;
			this.b = b;
			this.a = a;
		}
		
		public static implicit operator Vector4 (Color c) { return new Vector4(c.r, c.g, c.b, c.a); }
		public static implicit operator Color (Vector4 v) { return new Color(v.x, v.y, v.z, v.w); }
	}
	
	public struct Quaternion {
		float x, y, z, w;
		
		Quaternion (float x, float y, float z, float w) {
			this.x = x;
			this.y = y;
			this.z = z;
			this.w = w;
		}
		
		public static Quaternion identity { get { return new Quaternion(0, 0, 0, 1); } }
		
		// Turns z degrees around z, then x around x, then y around y, as the engine does.
		public static Quaternion Euler (float x, float y, float z) {
			return Axis(0, 1, 0, y) * Axis(1, 0, 0, x) * Axis(0, 0, 1, z);
		}
		
		static Quaternion Axis (float x, float y, float z, float degrees) {
			float s = MathF.Sin(degrees * MathF.PI / 360);
			return new Quaternion(x * s, y * s, z * s, MathF.Cos(degrees * MathF.PI / 360));
		}
		
		public static Quaternion operator * (Quaternion a, Quaternion b) {
			return new Quaternion(a.w * b.x + a.x * b.w + a.y * b.z - a.z * b.y, a.w * b.y - a.x * b.z + a.y * b.w + a.z * b.x, a.w * b.z + a.x * b.y - a.y * b.x + a.z * b.w, a.w * b.w - a.x * b.x - a.y * b.y - a.z * b.z);
		}
		
		public static Vector3 operator * (Quaternion q, Vector3 v) {
			Vector3 t = new Vector3(q.y * v.z - q.z * v.y, q.z * v.x - q.x * v.z, q.x * v.y - q.y * v.x) * 2;
			return v + t * q.w + new Vector3(q.y * t.z - q.z * t.y, q.z * t.x - q.x * t.z, q.x * t.y - q.y * t.x);
		}
	}
	
	public static class Mathf {
		public static float Abs (float f) { return Math.Abs(f); }
		public static float Clamp01 (float value) { return Math.Clamp(value, 0, 1); }
	}
	
	public static class Time {
		/// <summary>
		/// Every frame lasts exactly 0.02 s here, while Unity measures the real frame time.
		/// </summary>
		public static float deltaTime { get { return 0.02f; } }
	}
	
	public static class Random {
		static System.Random random = new System.Random();
		
		public static int Range (int min, int max) {
			return random.Next(min, max);
		}
	}
	
	public enum KeyCode { None, Escape, G }
	
	public static class Input {
		public static KeyCode key;
		public static int touchCount;
		public static Vector3 acceleration;
		
		public static bool GetKeyDown (KeyCode k) {
			return key == k;
		}
	}
	
	public static class Application {
		public static string loadedLevelName;
		
		public static void LoadLevel (string name) {
			Engine.pending = name;
		}
		
		public static void OpenURL (string url) {
			Engine.Print("url " + url);
		}
		
		public static void Quit () {
			Engine.quit = true;
			Engine.Print("quit");
		}
	}
	
	public static class PlayerPrefs {
		public static string path = Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.UserProfile), ".dogball-prefs");
		
		public static int GetInt (string key) {
			string line = File.Exists(path) ? File.ReadLines(path).FirstOrDefault(l => l.StartsWith(key + "=")) : null;
			return line == null ? 0 : int.Parse(line.Substring(key.Length + 1));
		}
		
		public static void SetInt (string key, int value) {
			List<string> lines = File.Exists(path) ? File.ReadLines(path).Where(l => !l.StartsWith(key + "=")).ToList() : new List<string>();
			lines.Add(key + "=" + value);
			File.WriteAllLines(path, lines);
		}
	}
	
	public static class AudioListener {
		public static bool pause;
	}
	
	public class AudioSource : Component {
		public void Play () {
			if(!AudioListener.pause){
				Engine.Print("sound " + gameObject.name);
			}
		}
	}
	
	public class Animator : Component {
		/// <summary>
		/// Does nothing here; Unity stores the parameter for the animation to use.
		/// </summary>
		public void SetBool (string name, bool value) {
		}
	}
	
	public class Rigidbody : Component {
		public Vector3 velocity;
	}
	
	public class Collider : Component {
		public bool isTrigger;
		public Vector3 size = new Vector3(1, 1, 1);
	}
	
	public struct ContactPoint {
		public Vector3 point;
	}
	
	public class Collision {
		public ContactPoint[] contacts;
	}
	
	public class Camera : Component {
		/// <summary>
		/// With no active object tagged MainCamera, First throws here, while Unity returns null.
		/// </summary>
		public static Camera main { get { return Engine.objects.First(g => g.activeInHierarchy && g.tag == "MainCamera").GetComponent<Camera>(); } }
	}
	
	public class Material : Object {
		public Color color;
	}
	
	public class Sprite : Object {
	}
}

namespace UnityEngine.UI {
	public class Text : Component {
		public string text { set { Engine.Print("text " + gameObject.name + ": " + value); } }
	}
	
	public class Image : Component {
		public float fillAmount = 1;
		public Sprite sprite;
		public Color color;
	}
	
	public class Button : Component {
		public Image image { get { return GetComponent<Image>(); } }
	}
}
