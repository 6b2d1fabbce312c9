// Stand-in for Unity's object model (Object, GameObject, Component, Behaviour, MonoBehaviour,
// Transform, coroutines): only the members the game's scripts call. Not Unity; Engine drives it.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
	public class Object
	{
		internal bool destroyed, keepOnLoad;
		string objectName = "";
		public virtual string name { get { return objectName; } set { objectName = value; } }

		static bool Alive(Object o) { return (object)o != null && !o.destroyed; }
		public static implicit operator bool(Object o) { return Alive(o); }
		public static bool operator ==(Object a, Object b) { return Alive(a) || Alive(b) ? ReferenceEquals(a, b) : true; }
		public static bool operator !=(Object a, Object b) { return !(a == b); }
		public override bool Equals(object o) { return o is Object x ? this == x : o == null && !Alive(this); }
		public override int GetHashCode() { return base.GetHashCode(); }
		public override string ToString() { return name + " (" + GetType().FullName + ")"; }

		internal Object Copy() { return (Object)MemberwiseClone(); }
		internal virtual void DestroyNow() { destroyed = true; }

		// Null is ignored; the object goes at the end of the frame, or t seconds later.
		public static void Destroy(Object obj, float t = 0)
		{
			if (obj) Engine.Later(t, () => { if (obj) obj.DestroyNow(); });
		}

		public static void DontDestroyOnLoad(Object target)
		{
			var go = target as GameObject ?? (target as Component)?.gameObject;
			if (go) go.keepOnLoad = true;
		}

		public static Object Instantiate(Object original, Vector3 position, Quaternion rotation)
		{
			// Only a GameObject can be cloned here: a Component passed in throws
			// InvalidCastException, while Unity clones the component's object and returns the
			// matching component.
			return ((GameObject)original).Clone(position, rotation);
		}
	}

	public sealed class GameObject : Object
	{
		internal readonly List<Component> components = new List<Component>();
		bool active = true;
		public string tag = "Untagged";
		public Transform transform { get; }
		public GameObject gameObject { get { return this; } }

		public GameObject(string name = "New Game Object")
		{
			this.name = name;
			transform = new Transform { gameObject = this };
			components.Add(transform);
			Engine.objects.Add(this);
		}

		public bool activeSelf { get { return active; } }
		public bool activeInHierarchy { get { return active && !destroyed && (transform.parent == null || transform.parent.gameObject.activeInHierarchy); } }

		public void SetActive(bool value)
		{
			if (value == active) return;
			active = value;
			Engine.ActiveChanged();
		}

		public void SetActiveRecursively(bool state)
		{
			active = state;
			foreach (var child in Children()) child.SetActiveRecursively(state);
			Engine.ActiveChanged();
		}

		public T AddComponent<T>() where T : Component { return (T)AddComponent(typeof(T)); }
		public Component AddComponent(Type type)
		{
			var c = (Component)Activator.CreateInstance(type);
			c.gameObject = this;
			// As Unity's serializer does, the public string and array fields start empty, not null.
			foreach (var f in type.GetFields(BindingFlags.Public | BindingFlags.Instance).Where(f => !f.IsDefined(typeof(NonSerializedAttribute), false) && f.GetValue(c) == null))
				if (f.FieldType == typeof(string)) f.SetValue(c, "");
				else if (f.FieldType.IsArray) f.SetValue(c, Array.CreateInstance(f.FieldType.GetElementType(), 0));
			components.Add(c);
			Engine.ActiveChanged();
			return c;
		}

		public Component GetComponent(Type type) { return components.FirstOrDefault(type.IsInstanceOfType); }
		public Component GetComponent(string type) { return components.FirstOrDefault(c => c.GetType().Name == type); }
		public T GetComponent<T>() where T : Component { return (T)GetComponent(typeof(T)); }

		public void SendMessage(string methodName) { Engine.Send(this, methodName, false, null, true); }
		public void SendMessage(string methodName, object value) { Engine.Send(this, methodName, true, value, true); }

		/// <summary>
		/// Names are matched whole, so a name with slashes finds nothing by path here, unlike
		/// Unity's Find, which reads slashes as a path down the hierarchy.
		/// </summary>
		public static GameObject Find(string name) { return Engine.objects.FirstOrDefault(o => o.activeInHierarchy && o.name == name); }
		/// <summary>
		/// A tag that no object uses gives an empty array here; Unity throws when the tag is not
		/// defined in its tag list.
		/// </summary>
		public static GameObject[] FindGameObjectsWithTag(string tag) { return Engine.objects.Where(o => o.activeInHierarchy && o.tag == tag).ToArray(); }

		public Animation animation { get { return GetComponent<Animation>(); } }
		public AudioSource audio { get { return GetComponent<AudioSource>(); } }
		public Camera camera { get { return GetComponent<Camera>(); } }
		public Collider collider { get { return GetComponent<Collider>(); } }
		public Renderer renderer { get { return GetComponent<Renderer>(); } }
		public Light light { get { return GetComponent<Light>(); } }
		public GUITexture guiTexture { get { return GetComponent<GUITexture>(); } }
		public GUIText guiText { get { return GetComponent<GUIText>(); } }
		public ParticleEmitter particleEmitter { get { return GetComponent<ParticleEmitter>(); } }

		List<GameObject> Children() { return Engine.objects.Where(o => ReferenceEquals(o.transform.parent, transform)).ToList(); }

		internal override void DestroyNow()
		{
			foreach (var child in Children()) child.DestroyNow();
			destroyed = true;
			foreach (var c in components) c.destroyed = true;
			Engine.objects.Remove(this);
			Engine.ActiveChanged();
		}

		/// <summary>
		/// Copies only this object's own components, each by MemberwiseClone, and none of its
		/// children; Unity's Instantiate copies the whole hierarchy below the object.
		/// </summary>
		internal GameObject Clone(Vector3 position, Quaternion rotation)
		{
			var go = new GameObject(name + "(Clone)") { tag = tag, active = active };
			go.transform.position = position;
			go.transform.rotation = rotation;
			foreach (var c in components.Where(c => !(c is Transform)))
			{
				var copy = (Component)c.Copy();
				copy.gameObject = go;
				if (copy is MonoBehaviour b) b.awoken = b.started = false;
				go.components.Add(copy);
			}
			Engine.ActiveChanged();
			return go;
		}
	}

	public class Component : Object
	{
		public GameObject gameObject { get; internal set; }
		public Transform transform { get { return gameObject.transform; } }
		public override string name { get { return gameObject.name; } set { gameObject.name = value; } }
		public string tag { get { return gameObject.tag; } set { gameObject.tag = value; } }
		public bool CompareTag(string tag) { return gameObject.tag == tag; }

		public Component GetComponent(Type type) { return gameObject.GetComponent(type); }
		public Component GetComponent(string type) { return gameObject.GetComponent(type); }
		public T GetComponent<T>() where T : Component { return gameObject.GetComponent<T>(); }
		public void SendMessage(string methodName) { gameObject.SendMessage(methodName); }
		public void SendMessage(string methodName, object value) { gameObject.SendMessage(methodName, value); }

		public Animation animation { get { return gameObject.animation; } }
		public AudioSource audio { get { return gameObject.audio; } }
		public Camera camera { get { return gameObject.camera; } }
		public Collider collider { get { return gameObject.collider; } }
		public Renderer renderer { get { return gameObject.renderer; } }
		public Light light { get { return gameObject.light; } }
		public GUITexture guiTexture { get { return gameObject.guiTexture; } }
		public GUIText guiText { get { return gameObject.guiText; } }
		public ParticleEmitter particleEmitter { get { return gameObject.particleEmitter; } }

		internal override void DestroyNow()
		{
			destroyed = true;
			gameObject.components.Remove(this);
		}
	}

	public class Behaviour : Component
	{
		public bool enabled { get; set; } = true;
	}

	public class MonoBehaviour : Behaviour
	{
		internal bool awoken, started;

		// Runs at once up to the first yield; Engine resumes it in later frames.
		public Coroutine StartCoroutine(IEnumerator routine)
		{
			var c = new Coroutine { owner = this, routine = routine };
			Engine.routines.Add(c);
			c.Advance();
			return c;
		}

		public Coroutine StartCoroutine_Auto(IEnumerator routine) { return StartCoroutine(routine); }

		public void InvokeRepeating(string methodName, float time, float repeatRate)
		{
			Engine.Later(time, () => Engine.Repeat(this, methodName, repeatRate));
		}

		public static void print(object message) { Debug.Log(message); }
	}

	public class Transform : Component
	{
		public Vector3 position { get; set; }
		public Quaternion rotation { get; set; } = Quaternion.identity;
		public Vector3 eulerAngles { get { return rotation.eulerAngles; } set { rotation = Quaternion.Euler(value); } }
		/// <summary>
		/// No parent is applied anywhere: position and rotation are kept as set and
		/// localEulerAngles is just eulerAngles, while in Unity local values are relative to the
		/// parent.
		/// </summary>
		public Vector3 localEulerAngles { get { return eulerAngles; } set { eulerAngles = value; } }
		public Transform parent { get; set; }

		public void Rotate(float xAngle, float yAngle, float zAngle) { rotation = rotation * Quaternion.Euler(xAngle, yAngle, zAngle); }
		public void Rotate(Vector3 eulerAngles) { Rotate(eulerAngles.x, eulerAngles.y, eulerAngles.z); }
	}

	public class YieldInstruction { }

	public sealed class WaitForSeconds : YieldInstruction
	{
		internal readonly float seconds;
		public WaitForSeconds(float seconds) { this.seconds = seconds; }
	}

	public sealed class Coroutine : YieldInstruction
	{
		internal MonoBehaviour owner;
		internal IEnumerator routine;
		internal bool done;
		int frame;
		double due;
		Coroutine waitingFor;

		internal bool Due
		{
			get { return Engine.frame > frame && Engine.time + 1e-5 >= due && (waitingFor == null || waitingFor.done); }
		}

		internal void Advance()
		{
			try
			{
				if (!routine.MoveNext()) { done = true; return; }
			}
			catch (Exception e) { Engine.Error(e); done = true; return; }
			frame = Engine.frame;
			var wait = routine.Current as WaitForSeconds;
			due = wait != null ? Engine.time + wait.seconds : 0;
			waitingFor = routine.Current as Coroutine;
		}
	}
}
