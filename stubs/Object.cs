// Stand-in for Unity's scene objects: Object, GameObject, Component, Behaviour, MonoBehaviour, Transform,
// and the attribute and field types the scripts name.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
	public class Object
	{
		internal bool destroyed;
		string objectName;

		public virtual string name { get { return objectName; } set { objectName = value; } }

		internal virtual bool Gone { get { return destroyed; } }

		// A destroyed object compares equal to null, as in Unity.
		public static bool operator ==(Object a, Object b)
		{
			bool aNull = (object)a == null || a.Gone, bNull = (object)b == null || b.Gone;
			return aNull || bNull ? aNull && bNull : ReferenceEquals(a, b);
		}
		public static bool operator !=(Object a, Object b) { return !(a == b); }
		public override bool Equals(object o) { return this == o as Object; }
		public override int GetHashCode() { return base.GetHashCode(); }

		// Clones the original's object with its children into the scene, and wakes the clone at once.
		public static Object Instantiate(Object original, Vector3 position, Quaternion rotation)
		{
			GameObject source = original is Component ? ((Component)original).gameObject : (GameObject)original;
			GameObject clone = source.Clone(null);
			clone.transform.position = position;
			clone.transform.rotation = rotation;
			Host.Wake(clone.Tree());
			if (original is Component) return clone.GetComponent(original.GetType());
			return clone;
		}

		// Takes effect at the end of the frame.
		public static void Destroy(Object obj)
		{
			if (obj != null) Host.destroyQueue.Add(obj);
		}

		public static void DestroyImmediate(Object obj)
		{
			if (obj != null) Host.Remove(obj);
		}
	}

	public class GameObject : Object
	{
		public string tag = "Untagged";
		public bool active = true;
		internal bool prefab;
		internal readonly List<Component> components = new List<Component>();
		internal readonly List<GameObject> children = new List<GameObject>();

		public GameObject(string name)
		{
			this.name = name;
			AddComponent<Transform>();
			Host.objects.Add(this);
		}

		public Transform transform { get { return (Transform)components[0]; } }
		public GameObject gameObject { get { return this; } }
		public Animation animation { get { return GetComponent<Animation>(); } }
		public Rigidbody rigidbody { get { return GetComponent<Rigidbody>(); } }

		internal bool InScene
		{
			get
			{
				for (GameObject g = this; g != null; g = g.transform.parent == null ? null : g.transform.parent.gameObject)
					if (!g.active || g.prefab || g.destroyed) return false;
				return true;
			}
		}

		/// <summary>
		/// Adding a component runs none of its methods here, unlike Unity, which calls Awake at
		/// once on an active object.
		/// </summary>
		public T AddComponent<T>() where T : Component, new()
		{
			T c = new T();
			c.gameObject = this;
			components.Add(c);
			return c;
		}

		public T GetComponent<T>() where T : Component { return GetComponent(typeof(T)) as T; }
		public Component GetComponent(Type type) { return components.Find(c => type.IsInstanceOfType(c)); }
		public Component GetComponent(string type) { return components.Find(c => c.GetType().Name == type); }

		public static GameObject Find(string name) { return Host.objects.Find(g => g.name == name && g.InScene); }
		/// <summary>
		/// A tag that is not defined gives null here, and an empty array from
		/// FindGameObjectsWithTag, unlike Unity, which throws.
		/// </summary>
		public static GameObject FindGameObjectWithTag(string tag) { return Host.objects.Find(g => g.tag == tag && g.InScene); }
		public static GameObject[] FindGameObjectsWithTag(string tag) { return Host.objects.FindAll(g => g.tag == tag && g.InScene).ToArray(); }

		internal IEnumerable<GameObject> Tree()
		{
			yield return this;
			foreach (GameObject child in children)
				foreach (GameObject g in child.Tree()) yield return g;
		}

		internal GameObject Clone(Transform parent)
		{
			GameObject clone = new GameObject(name);
			clone.tag = tag;
			clone.active = active;
			clone.components.Clear();
			foreach (Component c in components)
			{
				Component copy = c.Copy();
				copy.gameObject = clone;
				clone.components.Add(copy);
			}
			clone.transform.SetParent(parent);
			foreach (GameObject child in children) child.Clone(clone.transform);
			return clone;
		}
	}

	public class Component : Object
	{
		public GameObject gameObject;

		public override string name { get { return gameObject.name; } set { gameObject.name = value; } }
		internal override bool Gone { get { return destroyed || gameObject.destroyed; } }

		public Transform transform { get { return gameObject.transform; } }
		public bool active { get { return gameObject.active; } set { gameObject.active = value; } }
		public AudioSource audio { get { return GetComponent<AudioSource>(); } }
		public GUIText guiText { get { return GetComponent<GUIText>(); } }
		public Animation animation { get { return GetComponent<Animation>(); } }
		public Rigidbody rigidbody { get { return GetComponent<Rigidbody>(); } }

		public T GetComponent<T>() where T : Component { return gameObject.GetComponent<T>(); }
		public Component GetComponent(Type type) { return gameObject.GetComponent(type); }
		public Component GetComponent(string type) { return gameObject.GetComponent(type); }

		/// <summary>
		/// A shallow copy: fields that point at objects of the cloned tree still point at the
		/// originals, unlike Unity's Instantiate, which redirects them to the copies.
		/// </summary>
		internal virtual Component Copy() { return (Component)MemberwiseClone(); }
	}

	public class Behaviour : Component
	{
		public bool enabled = true;
	}

	public class MonoBehaviour : Behaviour
	{
		internal bool started;
	}

	public class Transform : Component
	{
		public Vector3 localPosition;
		Quaternion local = Quaternion.identity;
		public Vector3 localScale = new Vector3(1f, 1f, 1f);
		Transform parentTransform;

		public Transform parent { get { return parentTransform; } set { SetParent(value); } }

		/// <summary>
		/// Keeps localPosition, so the world position shifts with the new parent, unlike Unity's
		/// parent setter and SetParent, which keep the world position.
		/// </summary>
		public void SetParent(Transform value)
		{
			if (parentTransform != null) parentTransform.gameObject.children.Remove(gameObject);
			parentTransform = value;
			if (value != null) value.gameObject.children.Add(gameObject);
		}

		public Quaternion localRotation { get { return local; } set { local = value.Normalized(); } }

		// A point in this transform's space, in world space.
		Vector3 ToWorld(Vector3 p)
		{
			Vector3 q = local * Vector3.Scale(localScale, p) + localPosition;
			return parentTransform == null ? q : parentTransform.ToWorld(q);
		}

		Vector3 FromWorld(Vector3 w)
		{
			Vector3 q = Quaternion.Inverse(local) * ((parentTransform == null ? w : parentTransform.FromWorld(w)) - localPosition);
			return new Vector3(q.x / localScale.x, q.y / localScale.y, q.z / localScale.z);
		}

		public Vector3 position
		{
			get { return parentTransform == null ? localPosition : parentTransform.ToWorld(localPosition); }
			set { localPosition = parentTransform == null ? value : parentTransform.FromWorld(value); }
		}

		public Quaternion rotation
		{
			get { return parentTransform == null ? local : parentTransform.rotation * local; }
			set { localRotation = parentTransform == null ? value : Quaternion.Inverse(parentTransform.rotation) * value.Normalized(); }
		}

		public Vector3 eulerAngles
		{
			get { return rotation.eulerAngles; }
			set { Quaternion q = Quaternion.identity; q.eulerAngles = value; rotation = q; }
		}
	}

	[AttributeUsage(AttributeTargets.Class)]
	public class AddComponentMenu : Attribute
	{
		public AddComponentMenu(string menuName) { }
	}

	public struct LayerMask { }

	public enum ScreenOrientation { Portrait, LandscapeLeft }
}
