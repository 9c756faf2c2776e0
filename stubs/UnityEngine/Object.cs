// Stand-in for the Unity engine (UnityEngine): objects, game objects, components and transforms.
// Unity itself cannot run here; this keeps the members the game's scripts and the example host call.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using UnityEngine.Events;
using UnityEngine.SceneManagement;

namespace UnityEngine
{
	/// <summary>
	/// Base of every engine object. A destroyed object compares equal to null.
	/// </summary>
	public class Object
	{
		internal bool destroyed;

		public virtual string name { get; set; }

		public static bool operator ==(Object a, Object b)
		{
			bool aNull = a is null || a.destroyed, bNull = b is null || b.destroyed;
			return aNull || bNull ? aNull && bNull : ReferenceEquals(a, b);
		}

		public static bool operator !=(Object a, Object b) => !(a == b);

		public static implicit operator bool(Object o) => !(o is null) && !o.destroyed;

		public override string ToString() => name;

		/// <summary>
		/// Destroys a GameObject with its children and components, or one component. OnDestroy runs.
		/// </summary>
		public static void Destroy(Object obj)
		{
			if (obj is GameObject go)
				go.DestroyTree();
			else if (obj is Component c && c)
				c.gameObject.RemoveComponent(c);
		}

		/// <summary>
		/// Copies the whole GameObject hierarchy of original. Each component is made new, then its public
		/// fields are copied: references into the copied hierarchy point at the copy and events start empty.
		/// </summary>
		public static T Instantiate<T>(T original) where T : Object
		{
			var source = original as GameObject ?? ((Component) (Object) original).gameObject;
			var map = new Dictionary<Object, Object>();
			GameObject copy;
			Engine.deferring++;
			try
			{
				copy = Copy(source, null, map);
				foreach (var pair in map.Where(p => p.Key is Component && !(p.Key is Transform)))
				{
					foreach (var field in pair.Key.GetType().GetFields(BindingFlags.Public | BindingFlags.Instance))
					{
						var value = field.GetValue(pair.Key);
						if (value is Object o && map.TryGetValue(o, out var mapped))
							value = mapped;
						else if (value is UnityEventBase)
							value = Activator.CreateInstance(value.GetType());
						field.SetValue(pair.Value, value);
					}
				}
			}
			finally
			{
				Engine.deferring--;
			}
			copy.name = source.name + "(Clone)";
			Engine.AwakeTree(copy);
			return (T) map[original];
		}

		static GameObject Copy(GameObject source, Transform parent, Dictionary<Object, Object> map)
		{
			var copy = new GameObject(source.name, source.transform is RectTransform ? new[] { typeof(RectTransform) } : Type.EmptyTypes);
			copy.active = source.active;
			copy.transform.SetParent(parent, false);
			copy.transform.localPosition = source.transform.localPosition;
			copy.transform.localScale = source.transform.localScale;
			if (source.transform is RectTransform rect)
			{
				var copyRect = (RectTransform) copy.transform;
				copyRect.sizeDelta = rect.sizeDelta;
				copyRect.offsetMax = rect.offsetMax;
			}
			map[source] = copy;
			map[source.transform] = copy.transform;
			foreach (var c in source.components.Where(c => !(c is Transform)))
				map[c] = copy.AddComponent(c.GetType());
			foreach (var child in source.transform.children)
				Copy(child.gameObject, copy.transform, map);
			return copy;
		}

		/// <summary>
		/// The first live component of type T on an active GameObject.
		/// </summary>
		public static T FindObjectOfType<T>() where T : Object
			=> Engine.objects.Where(g => g && g.activeInHierarchy).SelectMany(g => g.components).OfType<T>().FirstOrDefault();

		/// <summary>
		/// Keeps the object's root when a scene is loaded in Single mode.
		/// </summary>
		public static void DontDestroyOnLoad(Object target)
		{
			var go = target as GameObject ?? ((Component) target).gameObject;
			go.sceneName = SceneManager.KeptScene;
		}
	}

	/// <summary>
	/// An object in a scene: a transform, components and children.
	/// </summary>
	public sealed class GameObject : Object
	{
		internal readonly List<Component> components = new List<Component>();
		internal string sceneName;
		internal bool active = true;

		public GameObject(string name, params Type[] components)
		{
			this.name = name;
			sceneName = Engine.currentScene;
			transform = (Transform) Engine.Attach(this, components.Contains(typeof(RectTransform)) ? new RectTransform() : new Transform());
			Engine.objects.Add(this);
			foreach (var type in components.Where(t => !typeof(Transform).IsAssignableFrom(t)))
				AddComponent(type);
		}

		public Transform transform { get; }

		public GameObject gameObject => this;

		public Scene scene => new Scene(transform.parent ? transform.parent.gameObject.scene.name : sceneName);

		public bool activeSelf => active;

		public bool activeInHierarchy => active && !destroyed && (transform.parent == null || transform.parent.gameObject.activeInHierarchy);

		/// <summary>
		/// Activates or deactivates the object. Behaviours that become active for the first time get Awake.
		/// </summary>
		public void SetActive(bool value)
		{
			bool was = activeInHierarchy;
			active = value;
			if (!was && activeInHierarchy)
				Engine.AwakeTree(this);
		}

		public T AddComponent<T>() where T : Component => (T) AddComponent(typeof(T));

		public Component AddComponent(Type type)
		{
			var component = Engine.Attach(this, (Component) Activator.CreateInstance(type));
			if (component is MonoBehaviour behaviour)
				Engine.Awake(behaviour);
			return component;
		}

		public T GetComponent<T>() => components.OfType<T>().FirstOrDefault();

		public T[] GetComponents<T>() => components.OfType<T>().ToArray();

		/// <summary>
		/// Calls the named method, public or private, on every MonoBehaviour of this object.
		/// </summary>
		public void SendMessage(string methodName, object value = null)
		{
			bool received = false;
			foreach (var behaviour in components.OfType<MonoBehaviour>().ToList())
			{
				var method = Engine.Method(behaviour.GetType(), methodName);
				if (method == null)
					continue;
				received = true;
				method.Invoke(behaviour, BindingFlags.DoNotWrapExceptions, null, method.GetParameters().Length == 0 ? null : new[] { value }, null);
			}
			if (!received)
				Debug.LogError($"SendMessage {methodName} has no receiver!");
		}

		/// <summary>
		/// The first active object with this name (for the host).
		/// </summary>
		public static GameObject Find(string name) => Engine.objects.FirstOrDefault(g => g.name == name && g.activeInHierarchy);

		internal void DestroyTree()
		{
			if (destroyed)
				return;
			foreach (var child in transform.children.ToList())
				child.gameObject.DestroyTree();
			foreach (var c in components.Where(c => !(c is Transform)).ToList())
				RemoveComponent(c);
			destroyed = transform.destroyed = true;
			transform.SetParent(null, false);
		}

		internal void RemoveComponent(Component c)
		{
			components.Remove(c);
			c.destroyed = true;
			if (c is MonoBehaviour behaviour && behaviour.awoken)
				Engine.Call(behaviour, "OnDestroy");
		}
	}

	/// <summary>
	/// Base of everything attached to a GameObject.
	/// </summary>
	public class Component : Object
	{
		internal GameObject owner;

		public GameObject gameObject => owner;

		public Transform transform => owner.transform;

		public override string name { get => owner.name; set => owner.name = value; }

		public T GetComponent<T>() => owner.GetComponent<T>();

		/// <summary>
		/// The component on this object or the nearest parent that has one.
		/// </summary>
		public T GetComponentInParent<T>()
		{
			for (var t = transform; t != null; t = t.parent)
			{
				var c = t.owner.GetComponent<T>();
				if (c != null)
					return c;
			}
			return default;
		}
	}

	public class Behaviour : Component
	{
		public bool enabled = true;
	}

	/// <summary>
	/// Base of the game's scripts. Awake, Start, Update and OnDestroy are found by name and called by the Engine.
	/// </summary>
	public class MonoBehaviour : Behaviour
	{
		internal bool awoken, started;

		public Coroutine StartCoroutine(IEnumerator routine) => Engine.StartCoroutine(this, routine);

		/// <summary>
		/// Calls the named method after the given seconds of scaled time.
		/// </summary>
		public void Invoke(string methodName, float time) => Engine.invokes.Add((this, methodName, Time.time + time));
	}

	public class Transform : Component
	{
		internal readonly List<Transform> children = new List<Transform>();
		Transform parentTransform;

		public Vector3 localPosition;
		public Vector3 localScale = new Vector3(1f, 1f, 1f);

		public Transform parent => parentTransform;

		public int childCount => children.Count;

		public Transform GetChild(int index) => children[index];

		/// <summary>
		/// The parent's position plus the local position (no rotation or scale).
		/// </summary>
		public Vector3 position
		{
			get => parentTransform ? parentTransform.position + localPosition : localPosition;
			set => localPosition = parentTransform ? value - parentTransform.position : value;
		}

		public void SetParent(Transform p, bool worldPositionStays)
		{
			var world = position;
			parentTransform?.children.Remove(this);
			parentTransform = p;
			p?.children.Add(this);
			if (worldPositionStays)
				position = world;
		}

		public void SetSiblingIndex(int index)
		{
			var siblings = parentTransform.children;
			siblings.Remove(this);
			siblings.Insert(Math.Min(index, siblings.Count), this);
		}
	}

	public class RectTransform : Transform
	{
		public Vector2 sizeDelta;
		public Vector2 offsetMax;

		public Vector2 anchoredPosition
		{
			get => new Vector2(localPosition.x, localPosition.y);
			set => localPosition = new Vector3(value.x, value.y, localPosition.z);
		}

		public Rect rect => new Rect(0f, 0f, sizeDelta.x, sizeDelta.y);
	}

	[AttributeUsage(AttributeTargets.Class, AllowMultiple = true)]
	public class RequireComponentAttribute : Attribute
	{
		public RequireComponentAttribute(Type type) { }
	}
}
