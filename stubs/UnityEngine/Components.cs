// A stand-in for the Unity engine, which can't be had here: renderer, audio, physics and input, with
// only what the game's scripts and the start use. What the player would see and hear is printed.
using System;
using System.Collections.Generic;

namespace UnityEngine {

	public struct Color {
		string name;

		Color(string name){
			this.name = name;
		}

		public static Color red => new Color("red");
		public static Color green => new Color("green");
		public static Color white => new Color("white");

		public override string ToString(){
			return name;
		}
	}

	public class Material {
		internal GameObject owner;
		Color c = Color.white;

		public Color color {
			get => c;
			set {
				if(value.ToString() != c.ToString()){
					Engine.Log(owner.name + ": " + value);
				}
				c = value;
			}
		}
	}

	public class Renderer : Component {
		Material mat;

		public Material material => mat ??= new Material{owner = gameObject};
	}

	public class TextMesh : Component {
		string t = string.Empty;
		public float characterSize = 1;

		public string text {
			get => t;
			set {
				if(value != t){
					Engine.Log(gameObject.name + ": \"" + value + "\"");
				}
				t = value;
			}
		}
	}

	public class Animator : Component {
		Dictionary<string, bool> bools = new Dictionary<string, bool>();

		public void SetBool(string name, bool value){
			bools.TryGetValue(name, out bool old);
			if(value != old){
				Engine.Log(gameObject.name + ": " + name + "=" + value);
			}
			bools[name] = value;
		}

		public void Play(string stateName){
			Engine.Log(gameObject.name + ": " + stateName);
		}
	}

	public class Canvas : Behaviour {
	}

	public class Camera : Behaviour {
	}

	/// <summary>
	/// A blank placeholder: only its name is heard.
	/// </summary>
	public class AudioClip : Object {
	}

	public static class AudioSource {
		public static void PlayClipAtPoint(AudioClip clip, Vector3 position){
			Engine.Log("sound: " + clip.name);
		}
	}

	/// <summary>
	/// A sphere around its object.
	/// </summary>
	public class Collider : Behaviour {
		public float radius = 0.1f;
	}

	public struct RaycastHit {
		public Collider collider;
	}

	public static class Physics {
		/// <summary>
		/// The nearest enabled collider of an active object that the ray passes through within
		/// maxDistance, skipping one that the ray starts inside.
		/// </summary>
		public static bool Raycast(Vector3 origin, Vector3 direction, out RaycastHit hitInfo, float maxDistance){
			hitInfo = new RaycastHit();
			Vector3 d = direction * (1 / (float)Math.Sqrt(Vector3.Dot(direction, direction)));
			float nearest = maxDistance;
			foreach(GameObject g in Engine.objects){
				Collider c = g.GetComponent<Collider>();
				if(c == null || !c.enabled || !g.activeInHierarchy){
					continue;
				}
				Vector3 v = g.transform.position - origin;
				float along = Vector3.Dot(v, d);
				float square = Vector3.Dot(v, v);
				float off = square - along * along;
				float r = c.radius * c.radius;
				if(square < r || along < 0 || off > r){
					continue;
				}
				float at = along - (float)Math.Sqrt(r - off);
				if(at <= nearest){
					nearest = at;
					hitInfo.collider = c;
				}
			}
			return hitInfo.collider != null;
		}
	}

	public class CharacterController : Component {
		/// <summary>
		/// Moves by speed over the frame's time; y is left out.
		/// </summary>
		public void SimpleMove(Vector3 speed){
			transform.position += new Vector3(speed.x, 0, speed.z) * Engine.deltaTime;
		}
	}

	/// <summary>
	/// A mass of 1 with no gravity; while not kinematic and with no parent it moves by its velocity.
	/// </summary>
	public class Rigidbody : Component {
		public bool isKinematic;
		Vector3 velocity;

		/// <summary>
		/// The force over one physics step of 0.02 s.
		/// </summary>
		public void AddForce(Vector3 force){
			velocity += force * 0.02f;
			Engine.Log(gameObject.name + ": pushed " + force);
		}

		internal void Step(){
			if(!isKinematic && transform.parent == null){
				transform.position += velocity * Engine.deltaTime;
			}
		}
	}

	/// <summary>
	/// The host sets the current frame's axes and pressed buttons; they are cleared after the frame.
	/// </summary>
	public static class Input {
		public static Dictionary<string, float> axes = new Dictionary<string, float>();
		public static HashSet<string> buttons = new HashSet<string>();

		public static float GetAxis(string axisName){
			axes.TryGetValue(axisName, out float v);
			return v;
		}

		public static bool GetButtonDown(string buttonName){
			return buttons.Contains(buttonName);
		}
	}

	public enum CursorLockMode {None, Locked};

	public static class Cursor {
		static CursorLockMode mode;
		public static bool visible = true;

		public static CursorLockMode lockState {
			get => mode;
			set {
				if(value != mode){
					Engine.Log(value == CursorLockMode.Locked ? "cursor: locked" : "cursor: free");
				}
				mode = value;
			}
		}
	}

	public static class Random {
		static System.Random random = new System.Random();

		public static float value => (float)random.NextDouble();

		/// <summary>
		/// The max is excluded.
		/// </summary>
		public static int Range(int min, int max){
			return random.Next(min, max);
		}
	}
}
