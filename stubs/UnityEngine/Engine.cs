// A stand-in for the Unity engine, which can't be had here: the scene, its objects and scripts,
// the frame loop, coroutines and scene loading, with only what the game's scripts and the start use.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Reflection;
using UnityEngine.SceneManagement;

namespace UnityEngine {

	/// <summary>
	/// The host's side: Frame runs one frame of the loaded scene; quit is set by Application.Quit.
	/// </summary>
	public static class Engine {
		public static bool quit;
		internal const float deltaTime = 0.1f;
		internal static List<GameObject> objects = new List<GameObject>();
		static List<(IEnumerator routine, double wake)> waits = new List<(IEnumerator, double)>();
		static double time;
		static bool loading;

		public static void Frame(){
			if(SceneManager.pending != null){
				objects.Clear();
				waits.Clear();
				loading = true;
				SceneManager.pending();
				loading = false;
				SceneManager.pending = null;
				SceneManager.operation.isDone = true;
			}
			GameObject[] active = objects.Where(g => g.activeInHierarchy).ToArray();
			MonoBehaviour[] scripts = active.SelectMany(g => g.components.OfType<MonoBehaviour>()).ToArray();
			foreach(MonoBehaviour b in scripts){
				if(b.enabled && !b.started){
					b.started = true;
					Call(b, "Start");
				}
			}
			foreach(MonoBehaviour b in scripts){
				if(b.enabled && b.started){
					Call(b, "Update");
				}
			}
			foreach(var w in waits.ToArray()){
				if(w.wake <= time + 1e-6){
					waits.Remove(w);
					Resume(w.routine);
				}
			}
			foreach(Rigidbody r in active.SelectMany(g => g.components.OfType<Rigidbody>())){
				r.Step();
			}
			time += deltaTime;
			Input.axes.Clear();
			Input.buttons.Clear();
		}

		/// <summary>
		/// What the player sees and hears; nothing is told while a scene is being built.
		/// </summary>
		internal static void Log(string line){
			if(!loading){
				Console.WriteLine(line);
			}
		}

		/// <summary>
		/// Calls a script's method, if it has one, with value converted to its parameter; an exception is
		/// printed, as the engine's console does, and the caller goes on.
		/// </summary>
		internal static void Call(MonoBehaviour b, string method, object value = null){
			MethodInfo m = b.GetType().GetMethod(method, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic);
			if(m == null){
				return;
			}
			try{
				m.Invoke(b, m.GetParameters().Select(p => Convert.ChangeType(value, p.ParameterType, CultureInfo.InvariantCulture)).ToArray());
			}
			catch(Exception e){
				Error(e.InnerException ?? e);
			}
		}

		internal static void Resume(IEnumerator routine){
			try{
				if(routine.MoveNext()){
					waits.Add((routine, time + ((routine.Current as WaitForSeconds)?.seconds ?? 0)));
				}
			}
			catch(Exception e){
				Error(e);
			}
		}

		static void Error(Exception e){
			Console.WriteLine(e.GetType().Name + ": " + e.Message);
		}
	}

	public class Object {
		public string name;

		public static GameObject Instantiate(GameObject original, Vector3 position, Quaternion rotation){
			GameObject copy = new GameObject(original.name + "(Clone)");
			copy.tag = original.tag;
			copy.transform.position = position;
			copy.transform.rotation = rotation;
			Engine.Log(copy.name + ": at " + position);
			return copy;
		}
	}

	public class GameObject : Object {
		public string tag = "Untagged";
		internal List<Component> components = new List<Component>();
		bool active = true;

		public GameObject(string name){
			this.name = name;
			transform = new Transform{gameObject = this};
			Engine.objects.Add(this);
		}

		public Transform transform { get; }
		public bool activeSelf => active;
		internal bool activeInHierarchy => active && (transform.parent == null || transform.parent.gameObject.activeInHierarchy);

		public void SetActive(bool value){
			if(value != active){
				Engine.Log(name + (value ? ": shown" : ": hidden"));
			}
			active = value;
		}

		public T AddComponent<T>() where T : Component, new(){
			T c = new T{gameObject = this};
			components.Add(c);
			return c;
		}

		public T GetComponent<T>() where T : Component{
			return components.OfType<T>().FirstOrDefault();
		}

		/// <summary>
		/// Itself first, then its children, depth first.
		/// </summary>
		public T GetComponentInChildren<T>() where T : Component{
			return GetComponent<T>() ?? Engine.objects.Where(g => g.transform.parent == transform).Select(g => g.GetComponentInChildren<T>()).FirstOrDefault(c => c != null);
		}

		public static GameObject Find(string name){
			return Engine.objects.FirstOrDefault(g => g.name == name && g.activeInHierarchy);
		}

		public static GameObject FindGameObjectWithTag(string tag){
			return Engine.objects.FirstOrDefault(g => g.tag == tag && g.activeInHierarchy);
		}

		/// <summary>
		/// Calls the method on each of its scripts that has it, as a UI button's click does.
		/// </summary>
		public void SendMessage(string methodName, object value = null){
			foreach(MonoBehaviour b in components.OfType<MonoBehaviour>().ToArray()){
				Engine.Call(b, methodName, value);
			}
		}
	}

	public class Component : Object {
		public GameObject gameObject { get; internal set; }
		public Transform transform => gameObject.transform;

		public T GetComponent<T>() where T : Component{
			return gameObject.GetComponent<T>();
		}

		public T GetComponentInChildren<T>() where T : Component{
			return gameObject.GetComponentInChildren<T>();
		}
	}

	public class Behaviour : Component {
		bool on = true;

		public bool enabled {
			get => on;
			set {
				if(value != on){
					Engine.Log(gameObject.name + ": " + GetType().Name + (value ? " on" : " off"));
				}
				on = value;
			}
		}
	}

	public class MonoBehaviour : Behaviour {
		internal bool started;

		public void StartCoroutine(IEnumerator routine){
			Engine.Resume(routine);
		}
	}

	public class WaitForSeconds {
		internal float seconds;

		public WaitForSeconds(float seconds){
			this.seconds = seconds;
		}
	}

	public class AsyncOperation {
		public bool isDone { get; internal set; }
	}

	public static class Application {
		public static void Quit(){
			Engine.Log("quit");
			Engine.quit = true;
		}
	}
}

namespace UnityEngine.SceneManagement {

	public static class SceneManager {
		/// <summary>
		/// The host registers each scene's builder here by name.
		/// </summary>
		public static Dictionary<string, Action> scenes = new Dictionary<string, Action>();
		internal static Action pending;
		internal static AsyncOperation operation;

		/// <summary>
		/// The scene replaces all objects at the start of the next frame; an unknown name gets null.
		/// </summary>
		public static AsyncOperation LoadSceneAsync(string sceneName){
			if(!scenes.TryGetValue(sceneName, out Action build)){
				return null;
			}
			Engine.Log("loading " + sceneName);
			pending = build;
			return operation = new AsyncOperation();
		}
	}
}
