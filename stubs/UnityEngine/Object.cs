// Stands in for the Unity engine: Object, GameObject, Component, MonoBehaviour and Transform.
// Scene objects are kept by Host (Host.cs); a destroyed object compares equal to null.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Reflection;

namespace UnityEngine
{
	public class Object
	{
		private string objectName;
		internal bool destroyed;

		public virtual string name { get { return objectName; } set { objectName = value; } }

		internal static bool alive(Object o)
		{
			return !ReferenceEquals(o, null) && !o.destroyed;
		}

		public static implicit operator bool(Object o) { return alive(o); }

		public static bool operator ==(Object a, Object b)
		{
			if (!alive(a) || !alive(b))
				return !alive(a) && !alive(b);
			return ReferenceEquals(a, b);
		}

		public static bool operator !=(Object a, Object b) { return !(a == b); }

		public override bool Equals(object o) { return o is Object ? this == (Object) o : o == null && !alive(this); }

		public override int GetHashCode() { return base.GetHashCode(); }

		/// <summary>
		/// Gives just the name, where Unity adds the type in brackets, as in "Cube
		/// (UnityEngine.GameObject)".
		/// </summary>
		public override string ToString() { return name; }

		public static Object Instantiate(Object original)
		{
			GameObject source = original as GameObject ?? ((Component) original).gameObject;
			Dictionary<Object, Object> map = new Dictionary<Object, Object>();
			GameObject clone = cloneTree(source, null, map);
			clone.name = source.name + "(Clone)";
			foreach (KeyValuePair<Object, Object> pair in map) {
				if (pair.Key is Component && !(pair.Key is Transform))
					copyFields(pair.Key, pair.Value, map);
			}
			foreach (Component c in clone.GetComponentsInChildren<MonoBehaviour>())
				Host.awake(c);
			return original is GameObject ? clone : map[original];
		}

		public static Object Instantiate(Object original, Vector3 position, Quaternion rotation)
		{
			Object clone = Instantiate(original);
			Transform t = clone is GameObject ? ((GameObject) clone).transform : ((Component) clone).transform;
			t.position = position;
			t.rotation = rotation;
			return clone;
		}

		private static GameObject cloneTree(GameObject source, Transform parent, Dictionary<Object, Object> map)
		{
			GameObject go = new GameObject(source.name);
			go.tag = source.tag;
			go.active = source.active;
			go.transform.localPosition = source.transform.localPosition;
			go.transform.localRotation = source.transform.localRotation;
			go.transform.localScale = source.transform.localScale;
			go.transform.setParent(parent);
			map[source] = go;
			map[source.transform] = go.transform;
			foreach (Component c in source.components) {
				if (c is Transform)
					continue;
				Component n = (Component) Activator.CreateInstance(c.GetType(), true);
				go.attach(n);
				map[c] = n;
			}
			foreach (Transform child in source.transform.children)
				cloneTree(child.gameObject, go.transform, map);
			return go;
		}

		// As Unity does, only the public (serialized) fields are copied; references into the copied hierarchy point into the clone.
		private static void copyFields(Object from, Object to, Dictionary<Object, Object> map)
		{
			foreach (FieldInfo f in from.GetType().GetFields(BindingFlags.Public | BindingFlags.Instance)) {
				object value = f.GetValue(from);
				if (value is Array) {
					Array array = (Array) ((Array) value).Clone();
					if (array.Rank == 1) {
						for (int i = 0; i < array.Length; i++)
							array.SetValue(remap(array.GetValue(i), map), i);
					}
					value = array;
				}
				// A List or other non-array field is not copied, so the clone shares the
				// original's instance, whereas Unity's serialization gives the clone its own list.
				// Public fields of types Unity cannot serialize are copied by reference here too,
				// which Unity would not copy.
				f.SetValue(to, remap(value, map));
			}
		}

		private static object remap(object value, Dictionary<Object, Object> map)
		{
			Object mapped;
			return value is Object && map.TryGetValue((Object) value, out mapped) ? mapped : value;
		}

		public static void Destroy(Object o)
		{
			if (alive(o))
				Host.pendingDestroy.Add(o);
		}
	}

	[AttributeUsage(AttributeTargets.Class, AllowMultiple = true, Inherited = true)]
	public class RequireComponent : Attribute
	{
		public Type m_Type0;

		public RequireComponent(Type requiredComponent) { m_Type0 = requiredComponent; }
	}

	public sealed class GameObject : Object
	{
		public string tag = "Untagged";
		public bool active = true;
		internal bool prefab;
		internal List<Component> components = new List<Component>();
		public Transform transform;

		public GameObject() : this("New Game Object") { }

		public GameObject(string name) : this(name, true) { }

		internal GameObject(string name, bool register)
		{
			this.name = name;
			transform = new Transform();
			attach(transform);
			if (register)
				Host.objects.Add(this);
		}

		internal bool inScene
		{
			get {
				Transform t = transform;
				while (t.parentTransform != null)
					t = t.parentTransform;
				return !destroyed && !t.gameObject.prefab;
			}
		}

		internal void attach(Component c)
		{
			c.owner = this;
			components.Add(c);
		}

		public Component AddComponent(Type type)
		{
			foreach (RequireComponent r in type.GetCustomAttributes(typeof(RequireComponent), true)) {
				if (GetComponent(r.m_Type0) == null)
					AddComponent(r.m_Type0);
			}
			Component c = (Component) Activator.CreateInstance(type, true);
			attach(c);
			Host.awake(c);
			return c;
		}

		public Component AddComponent(string className) { return AddComponent(Host.findType(className)); }

		public T AddComponent<T>() where T : Component { return (T) AddComponent(typeof(T)); }

		public Component GetComponent(Type type)
		{
			foreach (Component c in components) {
				if (!c.destroyed && type.IsInstanceOfType(c))
					return c;
			}
			return null;
		}

		public Component GetComponent(string type) { return GetComponent(Host.findType(type)); }

		public T GetComponent<T>() where T : Component { return (T) GetComponent(typeof(T)); }

		public T GetComponentInChildren<T>() where T : Component
		{
			T[] all = GetComponentsInChildren<T>();
			return all.Length > 0 ? all[0] : null;
		}

		public T[] GetComponentsInChildren<T>() where T : Component
		{
			List<T> found = new List<T>();
			collect(found);
			return found.ToArray();
		}

		// As in Unity 3.x, active is the object's own: the children of an inactive object are still searched.
		private void collect<T>(List<T> found) where T : Component
		{
			foreach (Component c in components) {
				if (active && !c.destroyed && c is T)
					found.Add((T) c);
			}
			foreach (Transform child in transform.children)
				child.gameObject.collect(found);
		}

		public void SendMessage(string methodName) { Host.sendMessage(this, methodName, false, null); }

		public void SendMessage(string methodName, object value) { Host.sendMessage(this, methodName, true, value); }

		public Animation animation { get { return GetComponent<Animation>(); } }
		public AudioSource audio { get { return GetComponent<AudioSource>(); } }
		public Light light { get { return GetComponent<Light>(); } }
		public Collider collider { get { return GetComponent<Collider>(); } }

		public static GameObject FindWithTag(string tag)
		{
			GameObject[] found = FindGameObjectsWithTag(tag);
			return found.Length > 0 ? found[0] : null;
		}

		public static GameObject[] FindGameObjectsWithTag(string tag)
		{
			// A tag that is not defined just finds nothing here, while Unity throws a
			// UnityException.
			List<GameObject> found = new List<GameObject>();
			foreach (GameObject go in Host.objects) {
				if (go.tag == tag && go.active && go.inScene)
					found.Add(go);
			}
			return found.ToArray();
		}
	}

	public class Component : Object
	{
		internal GameObject owner;

		public GameObject gameObject { get { return owner; } }
		public Transform transform { get { return owner.transform; } }
		public override string name { get { return owner.name; } set { owner.name = value; } }
		public string tag { get { return owner.tag; } set { owner.tag = value; } }
		public bool active { get { return owner.active; } set { owner.active = value; } }

		public Component GetComponent(Type type) { return owner.GetComponent(type); }
		public Component GetComponent(string type) { return owner.GetComponent(type); }
		public T GetComponent<T>() where T : Component { return owner.GetComponent<T>(); }
		public T GetComponentInChildren<T>() where T : Component { return owner.GetComponentInChildren<T>(); }
		public T[] GetComponentsInChildren<T>() where T : Component { return owner.GetComponentsInChildren<T>(); }

		public void SendMessage(string methodName) { owner.SendMessage(methodName); }
		public void SendMessage(string methodName, object value) { owner.SendMessage(methodName, value); }

		public Animation animation { get { return owner.animation; } }
		public AudioSource audio { get { return owner.audio; } }
		public Light light { get { return owner.light; } }
		public Collider collider { get { return owner.collider; } }
	}

	public class Behaviour : Component
	{
		public bool enabled = true;
	}

	public class MonoBehaviour : Behaviour
	{
		internal bool started;

		public Coroutine StartCoroutine(IEnumerator routine) { return Host.startCoroutine(this, routine); }

		public Coroutine StartCoroutine(string methodName) { return StartCoroutine((IEnumerator) Host.invoke(this, methodName, false, null)); }

		public Coroutine StartCoroutine(string methodName, object value) { return StartCoroutine((IEnumerator) Host.invoke(this, methodName, true, value)); }
	}

	public class Transform : Component
	{
		internal Transform parentTransform;
		internal List<Transform> children = new List<Transform>();
		private Quaternion rotationLocal = Quaternion.identity;
		public Vector3 localPosition;
		public Vector3 localScale = Vector3.one;

		public Quaternion localRotation { get { return rotationLocal; } set { rotationLocal = value.normalized; } }

		public Transform parent
		{
			get { return parentTransform; }
			set {
				Vector3 p = position;
				Quaternion r = rotation;
				setParent(value);
				// Only position and rotation are kept here. localScale is left as it was, so the
				// world scale changes under a scaled parent, while Unity keeps the world scale as
				// well.
				position = p;
				rotation = r;
			}
		}

		internal void setParent(Transform value)
		{
			if (parentTransform != null)
				parentTransform.children.Remove(this);
			parentTransform = value;
			if (value != null)
				value.children.Add(this);
		}

		public Vector3 position
		{
			get { return parentTransform == null ? localPosition : parentTransform.TransformPoint(localPosition); }
			set { localPosition = parentTransform == null ? value : parentTransform.InverseTransformPoint(value); }
		}

		public Quaternion rotation
		{
			get { return parentTransform == null ? rotationLocal : parentTransform.rotation * rotationLocal; }
			set { localRotation = parentTransform == null ? value : Quaternion.Inverse(parentTransform.rotation) * value.normalized; }
		}

		public Vector3 eulerAngles { get { return rotation.eulerAngles; } set { rotation = Quaternion.Euler(value); } }

		public Vector3 lossyScale
		{
			get { return parentTransform == null ? localScale : Vector3.Scale(parentTransform.lossyScale, localScale); }
		}

		public Vector3 TransformPoint(Vector3 p) { return position + rotation * Vector3.Scale(lossyScale, p); }

		public Vector3 InverseTransformPoint(Vector3 p)
		{
			Vector3 s = lossyScale;
			Vector3 local = Quaternion.Inverse(rotation) * (p - position);
			return new Vector3(local.x / s.x, local.y / s.y, local.z / s.z);
		}

		public Vector3 TransformDirection(Vector3 direction) { return rotation * direction; }

		public void LookAt(Vector3 worldPosition)
		{
			Vector3 forward = worldPosition - position;
			if (forward.sqrMagnitude > 1e-10f)
				rotation = Quaternion.LookRotation(forward, Vector3.up);
		}

		public void Rotate(Vector3 eulerAngles) { localRotation = rotationLocal * Quaternion.Euler(eulerAngles); }

		public Transform Find(string path)
		{
			Transform t = this;
			foreach (string part in path.Split('/')) {
				t = t.children.Find(c => c.gameObject.name == part);
				if (t == null)
					return null;
			}
			return t;
		}
	}
}
