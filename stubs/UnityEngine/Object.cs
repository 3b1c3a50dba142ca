// Stand-in for the Unity engine (UnityEngine): objects, components and behaviours, with no parenting.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
	public class Object
	{
		internal bool destroyed;

		public virtual string name { get; set; }

		public static void DontDestroyOnLoad(Object target)
		{
			((target as Component)?.gameObject ?? (GameObject)target).keep = true;
		}

		/// <summary>
		/// Unity's Destroy takes any Object and destroys it at the end of the current frame. This
		/// stub takes only a GameObject and acts at once.
		/// </summary>
		public static void Destroy(GameObject target)
		{
			target.SetActive(false);
			target.destroyed = true;
			target.components.ForEach(component => component.destroyed = true);
			Engine.objects.Remove(target);
		}

		/// <summary>
		/// As in Unity, a destroyed object equals null.
		/// </summary>
		public static bool operator ==(Object a, Object b)
		{
			return a is null || a.destroyed ? b is null || b.destroyed : ReferenceEquals(a, b);
		}

		public static bool operator !=(Object a, Object b) => !(a == b);
		public override bool Equals(object other) => base.Equals(other);
		public override int GetHashCode() => base.GetHashCode();
	}

	public class GameObject : Object
	{
		internal readonly List<Component> components = new List<Component>();
		internal bool keep;
		public string tag = "Untagged";
		public int layer;

		public GameObject(string name)
		{
			this.name = name;
			Engine.objects.Add(this);
			transform = AddComponent<Transform>();
		}

		public bool activeSelf { get; private set; } = true;
		public Transform transform { get; }

		public T AddComponent<T>() where T : Component
		{
			var component = Activator.CreateInstance<T>();
			component.gameObject = this;
			components.Add(component);
			if (activeSelf && !Engine.building) Engine.Enable(component);
			return component;
		}

		public T GetComponent<T>() => components.OfType<T>().FirstOrDefault();
		public bool CompareTag(string value) => tag == value;

		/// <summary>
		/// Deactivating stops the object's coroutines; the first activation calls Awake.
		/// </summary>
		public void SetActive(bool value)
		{
			if (value == activeSelf) return;
			activeSelf = value;
			if (!value) Engine.routines.RemoveAll(routine => routine.owner.gameObject == this);
			else if (!Engine.building) components.ToList().ForEach(Engine.Enable);
		}
	}

	public class Component : Object
	{
		public GameObject gameObject { get; internal set; }
		public Transform transform => gameObject.transform;
		public override string name { get => gameObject.name; set => gameObject.name = value; }
		public T GetComponent<T>() => gameObject.GetComponent<T>();
	}

	public class Behaviour : Component
	{
		internal bool awoken, started;
		public bool enabled = true;
		public bool isActiveAndEnabled => enabled && gameObject.activeSelf;
	}

	public class MonoBehaviour : Behaviour
	{
		public void StartCoroutine(IEnumerator routine) => Engine.StartCoroutine(this, routine);
	}

	public class Transform : Component
	{
		public Vector3 position;
		public Quaternion rotation = Quaternion.identity;
		public Vector3 eulerAngles => rotation.eulerAngles;
		public Vector3 forward => rotation * Vector3.forward;
		public Vector3 right => rotation * Vector3.right;

		/// <summary>
		/// Setting it turns the identity to the new up, as Unity does, so the heading is lost.
		/// </summary>
		public Vector3 up
		{
			get => rotation * Vector3.up;
			set => rotation = Quaternion.FromToRotation(Vector3.up, value);
		}

		public void Rotate(Vector3 eulers) => rotation *= Quaternion.Euler(eulers);
	}
}
