// Stand-in for the Unity engine (the host, which can't be had here): its objects and components,
// only the members that the project's files call. Engine.cs holds the frame loop that runs them.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
	public class Object
	{
		internal bool destroyed;
		string objectName;

		public virtual string name { get { return objectName; } set { objectName = value; } }

		/// <summary>
		/// False once null or destroyed, as a Unity object is in a condition.
		/// </summary>
		public static implicit operator bool(Object o)
		{
			return !ReferenceEquals(o, null) && !o.destroyed;
		}

		/// <summary>
		/// Copies a GameObject with all its components; the copy wakes as a new object does.
		/// </summary>
		public static T Instantiate<T>(T original) where T : Object
		{
			// An original that is a component, not a GameObject, fails this cast in this stub,
			// unlike Unity, which copies the component's GameObject and returns the matching
			// component of the copy.
			GameObject source = (GameObject)(Object)original;
			GameObject copy = new GameObject(source.name + "(Clone)");
			copy.components.Clear();
			foreach (Component c in source.components)
			{
				Component k = (Component)c.MemberwiseClone();
				k.gameObject = copy;
				if (k is MonoBehaviour m)
					m.started = false;
				copy.components.Add(k);
			}
			copy.active = source.active;
			Debug.Log(copy.name + " created");
			foreach (Component c in copy.components.ToArray())
				Engine.Send(c, "Awake");
			return (T)(Object)copy;
		}

		/// <summary>
		/// Stores a value that a player sees, printing the line when the value changes.
		/// </summary>
		internal static void Shown<T>(ref T field, T value, string line)
		{
			if (!EqualityComparer<T>.Default.Equals(field, value))
				Debug.Log(line);
			field = value;
		}

		public static void Destroy(Object o)
		{
			Debug.Log(o.name + " destroyed");
			// The object is gone at once in this stub, so a condition on it is false straight
			// away, unlike Unity, which destroys it only after the current Update loop.
			Engine.Drop(o);
		}

		public static void DontDestroyOnLoad(Object o)
		{
			(o as GameObject ?? ((Component)o).gameObject).keep = true;
		}

		public static T FindObjectOfType<T>() where T : Object
		{
			return FindObjectsOfType<T>().FirstOrDefault();
		}

		public static T[] FindObjectsOfType<T>() where T : Object
		{
			return Engine.Live<T>();
		}
	}

	public class GameObject : Object
	{
		internal List<Component> components = new List<Component>();
		internal bool active = true;
		internal bool keep;

		public GameObject(string name)
		{
			this.name = name;
			AddComponent<Transform>();
			Engine.objects.Add(this);
		}

		public Transform transform { get { return GetComponent<Transform>(); } }
		public GameObject gameObject { get { return this; } }
		public bool activeSelf { get { return active; } }

		public void SetActive(bool value)
		{
			if (Engine.building)
				active = value;
			else
				Shown(ref active, value, name + (value ? " shown" : " hidden"));
		}

		public T AddComponent<T>() where T : Component
		{
			return (T)AddComponent(typeof(T));
		}

		/// <summary>
		/// The component wakes at once, or, while the start builds a scene, once the scene is built.
		/// </summary>
		public Component AddComponent(Type type)
		{
			Component c = (Component)Activator.CreateInstance(type);
			c.gameObject = this;
			components.Add(c);
			if (!Engine.building)
				Engine.Send(c, "Awake");
			return c;
		}

		public T GetComponent<T>()
		{
			return components.OfType<T>().FirstOrDefault();
		}

		public void SendMessage(string methodName, SendMessageOptions options)
		{
			SendMessage(methodName, null, options);
		}

		/// <summary>
		/// Calls the named method, public or not, on each component that has it.
		/// </summary>
		public void SendMessage(string methodName, object value = null, SendMessageOptions options = SendMessageOptions.RequireReceiver)
		{
			bool received = false;
			foreach (Component c in components.ToArray())
				received |= Engine.Send(c, methodName, value);
			if (!received && options == SendMessageOptions.RequireReceiver)
				Debug.LogError("SendMessage " + methodName + " has no receiver!");
		}
	}

	public class Component : Object
	{
		public GameObject gameObject { get; internal set; }
		public Transform transform { get { return gameObject.transform; } }
		public override string name { get { return gameObject.name; } set { gameObject.name = value; } }

		public T GetComponent<T>()
		{
			return gameObject.GetComponent<T>();
		}

		public void SendMessage(string methodName, SendMessageOptions options)
		{
			gameObject.SendMessage(methodName, options);
		}

		public void SendMessage(string methodName, object value = null, SendMessageOptions options = SendMessageOptions.RequireReceiver)
		{
			gameObject.SendMessage(methodName, value, options);
		}
	}

	public class Behaviour : Component
	{
		bool isEnabled = true;

		public bool enabled
		{
			get { return isEnabled; }
			set { Shown(ref isEnabled, value, name + (value ? " enabled" : " disabled")); }
		}
	}

	public class MonoBehaviour : Behaviour
	{
		internal bool started;

		public void StartCoroutine(IEnumerator routine)
		{
			Engine.Run(this, routine);
		}

		public void Invoke(string methodName, float time)
		{
			Engine.Run(this, Invoking(methodName, time));
		}

		IEnumerator Invoking(string methodName, float time)
		{
			yield return new WaitForSeconds(time);
			Engine.Send(this, methodName);
		}
	}

	public class Transform : Component
	{
		public Vector3 position { get; set; }
		/// <summary>
		/// Nothing has a parent here, so an object's local position is its position.
		/// </summary>
		public Vector3 localPosition { get { return position; } set { position = value; } }
		public Vector3 eulerAngles { get; set; }
	}

	public class RectTransform : Transform
	{
		public Vector2 anchoredPosition { get; set; }
	}

	public class Camera : Behaviour
	{
		/// <summary>
		/// Gives the first live camera in this stub, unlike Unity, which looks for an enabled
		/// camera tagged MainCamera.
		/// </summary>
		public static Camera main { get { return FindObjectOfType<Camera>(); } }
	}

	public class Canvas : Behaviour { }

	public class AudioSource : Behaviour { }

	public class Collider : Component { }

	public class Animator : Behaviour
	{
		public void SetTrigger(string name)
		{
			// Only prints in this stub; no animator parameter is set.
			Debug.Log(gameObject.name + " " + name);
		}
	}

	public class Collision
	{
		public Collision(GameObject other)
		{
			transform = other.transform;
		}

		public Transform transform { get; private set; }
	}

	public class Sprite : Object { }

	[AttributeUsage(AttributeTargets.Field)]
	public class HideInInspector : Attribute { }

	public enum KeyCode { Escape }

	public enum SendMessageOptions { RequireReceiver, DontRequireReceiver }

	public struct Vector2
	{
		public float x, y;

		public Vector2(float x, float y)
		{
			this.x = x;
			this.y = y;
		}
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

		public static implicit operator Vector2(Vector3 v)
		{
			return new Vector2(v.x, v.y);
		}
	}
}

namespace UnityEngine.UI
{
	public class Text : Behaviour
	{
		string shown;

		public string text
		{
			get { return shown; }
			set { Shown(ref shown, value, name + ": " + value); }
		}
	}

	public class Image : Behaviour
	{
		Sprite shown;
		float fill = 1;

		public Sprite sprite
		{
			get { return shown; }
			// Setting null throws here on value.name, unlike Unity, which clears the image's
			// sprite.
			set { Shown(ref shown, value, name + " sprite: " + value.name); }
		}

		public float fillAmount
		{
			get { return fill; }
			set { Shown(ref fill, value, name + " fill: " + value); }
		}
	}
}
