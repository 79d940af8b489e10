// Stand-in of the engine (not the engine itself): objects, components, transforms and messages,
// only the members that the game's scripts call.
using System;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
	public class Object
	{
		string objName;

		public virtual string name { get => objName; set => objName = value; }

		internal Object Clone() => (Object)MemberwiseClone();

		/// <summary>
		/// Only a GameObject is queued for removal here. A component passed in is ignored, whereas
		/// Unity removes that component.
		/// </summary>
		public static void Destroy(Object obj)
		{
			if (obj is GameObject go)
				Engine.destroyed.Add(go);
		}

		public static void DontDestroyOnLoad(Object obj) => Engine.kept.Add(obj as GameObject ?? ((Component)obj).gameObject);

		public static Object Instantiate(Object original) => Engine.Instantiate((GameObject)original);
	}

	public class GameObject : Object
	{
		internal List<Component> components = new List<Component>();
		public Transform transform;
		public bool activeSelf { get; private set; } = true;

		/// <summary>
		/// Adds the object to the live scene; a RectTransform among the types takes the Transform's place.
		/// </summary>
		public GameObject(string name, params Type[] types)
		{
			this.name = name;
			transform = (Transform)AddComponent(types.Contains(typeof(RectTransform)) ? typeof(RectTransform) : typeof(Transform));
			foreach (var t in types.Where(t => t != typeof(RectTransform)))
				AddComponent(t);
			Engine.objects.Add(this);
		}

		public GameObject gameObject => this;

		public bool activeInHierarchy => activeSelf && (transform.parent == null || transform.parent.gameObject.activeInHierarchy);

		/// <summary>
		/// Only the flag changes here: no OnEnable or OnDisable is called, unlike Unity.
		/// </summary>
		public void SetActive(bool value) => activeSelf = value;

		public Component AddComponent(Type type)
		{
			var c = (Component)Activator.CreateInstance(type);
			c.gameObject = this;
			components.Add(c);
			return c;
		}

		public T AddComponent<T>() where T : Component => (T)AddComponent(typeof(T));

		public T GetComponent<T>() => components.OfType<T>().FirstOrDefault();

		public Component GetComponent(Type type) => components.FirstOrDefault(type.IsInstanceOfType);

		public void SendMessage(string methodName, object value = null)
		{
			if (!Engine.Message(this, methodName, value))
				Debug.LogError("SendMessage " + methodName + " has no receiver on " + name);
		}

		/// <summary>
		/// The whole name is compared here, so "A/B" finds only an object literally named that;
		/// Unity walks the hierarchy for names that contain a slash.
		/// </summary>
		public static GameObject Find(string name) => Engine.objects.FirstOrDefault(o => o.name == name && o.activeInHierarchy);
	}

	public class Component : Object
	{
		public GameObject gameObject { get; internal set; }

		public Transform transform => gameObject.transform;

		public override string name { get => gameObject.name; set => gameObject.name = value; }

		public T GetComponent<T>() => gameObject.GetComponent<T>();

		public Component GetComponent(Type type) => gameObject.GetComponent(type);

		public void SendMessage(string methodName, object value = null) => gameObject.SendMessage(methodName, value);
	}

	public class Behaviour : Component
	{
		public bool enabled = true;
		internal bool awoken, started;
	}

	public class MonoBehaviour : Behaviour
	{
	}

	public class Camera : Behaviour
	{
	}

	/// <summary>
	/// Position and rotation are kept relative to the parent; scale does not pass down the chain.
	/// </summary>
	public class Transform : Component
	{
		Transform parentTransform;
		internal List<Transform> children = new List<Transform>();
		public Vector3 localPosition;
		public Quaternion localRotation = Quaternion.identity;
		public Vector3 localScale = new Vector3(1, 1, 1);

		public Transform parent
		{
			get => parentTransform;
			set
			{
				var p = position;
				var r = rotation;
				parentTransform?.children.Remove(this);
				parentTransform = value;
				value?.children.Add(this);
				position = p;
				rotation = r;
			}
		}

		public Vector3 position
		{
			get => parent == null ? localPosition : parent.position + parent.rotation * localPosition;
			set => localPosition = parent == null ? value : Quaternion.Inverse(parent.rotation) * (value - parent.position);
		}

		public Quaternion rotation
		{
			get => parent == null ? localRotation : parent.rotation * localRotation;
			set => localRotation = parent == null ? value : Quaternion.Inverse(parent.rotation) * value;
		}

		public Vector3 forward => rotation * new Vector3(0, 0, 1);
		public Vector3 right => rotation * new Vector3(1, 0, 0);
		public Vector3 up => rotation * Vector3.up;

		public void Rotate(Vector3 eulers) => localRotation = localRotation * Quaternion.Euler(eulers);

		public void LookAt(Vector3 worldPosition) => rotation = Quaternion.LookRotation(worldPosition - position);

		public Transform Find(string name) => children.FirstOrDefault(c => c.name == name);
	}

	public class RectTransform : Transform
	{
		/// <summary>
		/// A plain field here, not tied to localPosition as in Unity, so setting it never moves the
		/// object.
		/// </summary>
		public Vector2 anchoredPosition;
	}
}
