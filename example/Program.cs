// The start: it does the engine's part. It builds the menu and the room in code, with the values the
// editor would set, reads the player's input from standard input one frame a line and prints what
// the player sees and hears.
using System;
using System.Globalization;
using System.Linq;
using System.Reflection;
using UnityEngine;
using UnityEngine.SceneManagement;

public static class Program {

	/// <summary>
	/// What the player uses, in order to the right around the player, 12° apart; the Door is straight
	/// ahead at the start.
	/// </summary>
	public static readonly string[] Around = new string[]{"Door","Rug","Bed","Plant","PC","WASD","EF","Inter","AHSS sign","Box","Printer","Button L","Button R","Wheel L","Wheel R","Key 0","Key 1","Key 2","Key 3","Key 4","Key 5","Key 6","Key 7","Key 8","Key 9","Submit","Cancel"};
	/// <summary>
	/// Name of what the view hit after the last frame, or "nothing". Look prints only when this
	/// changes, and Load resets it so the first frame of a new scene always reports what is ahead,
	/// such as "looking at Door".
	/// </summary>
	static string seen;

	static void Main(){
		Load("Menu");
		string line;
		// Every line, even an empty one, is one frame. The loop ends when input runs out or once
		// Application.Quit has set Engine.quit.
		while(!Engine.quit && (line = Console.ReadLine()) != null){
			Step(line);
		}
	}

	public static void Load(string scene){
		// The indexer overwrites, so registering both builders on every call does no harm, and a
		// call made from outside Main still finds both scenes.
		SceneManager.scenes["Menu"] = Menu;
		SceneManager.scenes["Room"] = Room;
		// This only queues the builder. The empty Step runs the frame that clears the old objects
		// and builds the new ones, and nothing built is printed during that build.
		SceneManager.LoadSceneAsync(scene);
		seen = "nothing";
		Step(string.Empty);
	}

	/// <summary>
	/// One frame: a name alone presses that button, a name and a number set that axis, and
	/// "click OBJECT METHOD [VALUE]" is a UI button's click.
	/// </summary>
	public static void Step(string line){
		// Splitting at the last space lets an axis name hold spaces: "Mouse X 45" sets axis "Mouse
		// X" to 45.
		int last = line.LastIndexOf(' ');
		float value;
		// The click check comes first, so "click Menu SceneLoad Room" is never read as an axis.
		// Splitting into at most four parts keeps any spaces inside the value.
		if(line.StartsWith("click ")){
			string[] words = line.Split(' ', 4);
			GameObject target = GameObject.Find(words[1]);
			if(target == null){
				Console.WriteLine("no " + words[1]);
			}
			else{
				// With no method name, the empty name matches no method, so Engine.Call does
				// nothing and the frame still runs. With no value, null is passed.
				target.SendMessage(words.Length > 2 ? words[2] : string.Empty, words.Length > 3 ? words[3] : null);
			}
		}
		else if(last > 0 && float.TryParse(line.Substring(last + 1), NumberStyles.Float, CultureInfo.InvariantCulture, out value)){
			Input.axes[line.Substring(0, last)] = value;
		}
		else if(line.Length > 0){
			// Any other non-empty line is a button held for this one frame. An empty line adds
			// nothing and only lets time pass.
			Input.buttons.Add(line);
		}
		// Frame clears input at its end, so an axis or button counts for exactly one frame. Look
		// then sees the positions that frame left.
		Engine.Frame();
		Look();
	}

	/// <summary>
	/// Tells what PlayerUseCommand's ray would hit, each time it changes.
	/// </summary>
	static void Look(){
		GameObject cam = GameObject.FindGameObjectWithTag("MainCamera");
		RaycastHit hit;
		string now = "nothing";
		// The menu has no main camera, so nothing is looked at there. The reach is read from the
		// camera's PlayerUseCommand on every call.
		if(cam != null && Physics.Raycast(cam.transform.position, cam.transform.TransformDirection(Vector3.forward), out hit, cam.GetComponent<PlayerUseCommand>().usedist)){
			now = hit.collider.gameObject.name;
		}
		if(now != seen){
			seen = now;
			Console.WriteLine("looking at " + now);
		}
	}

	/// <summary>
	/// Room calls this too, so the room also holds a Menu object and a hidden Loading canvas.
	/// </summary>
	static void Menu(){
		LoadScene menu = new GameObject("Menu").AddComponent<LoadScene>();
		menu.loading = Make<Canvas>("Loading", null, false);
	}

	static void Room(){
		GameObject player = new GameObject("Player");
		player.AddComponent<KeyBoardMove>();
		player.AddComponent<CharacterController>();
		GameObject cam = Make<Camera>("Camera", player.transform, true).gameObject;
		// Eye height 1.6 matches the height of every thing placed from Around, so a level ray from
		// the start can hit them. The hand is 0.5 in front of the camera.
		cam.transform.localPosition = new Vector3(0, 1.6f, 0);
		cam.tag = "MainCamera";
		cam.AddComponent<PlayerUseCommand>();
		Make<Transform>("Hand", cam.transform, true).localPosition = new Vector3(0, 0, 0.5f);

		GameObject story = new GameObject("GameStoryManager");
		SoundPlayer sp = story.AddComponent<SoundPlayer>();
		// Every public AudioClip[] field gets three clips and every AudioClip field gets one, each
		// named after its field. A field named bed plays as "bed 1", "bed 2", "bed 3", and a
		// single clip plays under its bare field name.
		foreach(FieldInfo f in typeof(SoundPlayer).GetFields()){
			if(f.FieldType == typeof(AudioClip[])){
				f.SetValue(sp, Enumerable.Range(1, 3).Select(i => new AudioClip{name = f.Name + " " + i}).ToArray());
			}
			if(f.FieldType == typeof(AudioClip)){
				f.SetValue(sp, new AudioClip{name = f.Name});
			}
		}
		sp.player = player;
		sp.win = Make<Canvas>("Win", null, false);
		PauseControl pause = story.AddComponent<PauseControl>();
		pause.player = player;
		pause.normal = Make<Canvas>("Normal", null, true);
		pause.pausecanvas = Make<Canvas>("Pause", null, false);
		Menu();

		GameObject screen = new GameObject("Screen");
		screen.tag = "GameController";
		screen.AddComponent<Renderer>();
		Make<TextMesh>("Screen text", screen.transform, true);
		DoorScreen rs = screen.AddComponent<DoorScreen>();
		// The engine starts and updates only enabled scripts, so the screen does nothing until
		// something turns it on.
		rs.enabled = false;
		rs.ahss = Make<TextMesh>("AHSS", null, true);
		rs.lights = Lights("Light", sp);
		rs.level = Lights("Level", sp);
		rs.doors = Enumerable.Range(1, 5).Select(i => Make<Animator>("Door " + i, null, false).transform).ToArray();
		rs.lastdoor = new GameObject("Last door");
		rs.sp = sp;
		// SoundPlayer and DoorScreen each hold a reference to the other.
		sp.rs = rs;
		TextMesh time = Make<TextMesh>("Time", null, true);

		for(int i = 0; i < Around.Length; ++i){
			// Thing i stands at 12·i degrees on a 1.5 m circle around the start. For example, i =
			// 10 (Printer) at 120° lands at (1.3, 1.6, -0.75).
			double a = i * 12 * Math.PI / 180;
			GameObject g = Make<Collider>(Around[i], null, true).gameObject;
			g.transform.position = new Vector3(1.5f * (float)Math.Sin(a), 1.6f, 1.5f * (float)Math.Cos(a));
			// The first nine things get PlaySoundOnUse, with the sign's message shortened to
			// "AHSS". The Box (index 9) gets nothing here, and every later thing is tagged
			// RandomSound.
			if(i < 9){
				g.AddComponent<PlaySoundOnUse>().mess = i == 8 ? "AHSS" : Around[i];
			}
			else if(i > 9){
				g.tag = "RandomSound";
			}
		}
		// Find returns the first active object with that exact name. The five doors above are
		// named "Door 1" to "Door 5" and are hidden, so this finds the door from Around.
		GameObject.Find("Door").AddComponent<DoorScript>();
		GameObject.Find("Door").AddComponent<Animator>();
		sp.comp = GameObject.Find("PC");
		GameObject.Find("Box").AddComponent<Rigidbody>();
		GameObject.Find("Box").AddComponent<PickUp>();

		ThrowHint printer = GameObject.Find("Printer").AddComponent<ThrowHint>();
		printer.Hints = Enumerable.Range(1, 5).Select(i => Make<Transform>("Hint " + i, null, false).gameObject).ToArray();
		printer.rs = rs;
		printer.printer = printer.transform;
		printer.sp = sp;
		foreach(LeftRightEnum side in new LeftRightEnum[]{LeftRightEnum.LEFT, LeftRightEnum.RIGHT}){
			string s = side == LeftRightEnum.LEFT ? " L" : " R";
			ButtonUse button = GameObject.Find("Button" + s).AddComponent<ButtonUse>();
			button.side = side;
			button.sp = sp;
			WheelUse wheel = GameObject.Find("Wheel" + s).AddComponent<WheelUse>();
			wheel.side = side;
			wheel.wheel = wheel.gameObject.AddComponent<Animator>();
			wheel.sp = sp;
		}
		// Key i sits at Around index 15 + i, so every name is found. Each key shows its digit on a
		// child label.
		for(int i = 0; i < 10; ++i){
			TimeInput key = GameObject.Find("Key " + i).AddComponent<TimeInput>();
			key.time = time;
			key.sp = sp;
			Make<TextMesh>("Key " + i + " label", key.transform, true).text = string.Empty + i;
		}
		foreach(string name in new string[]{"Submit", "Cancel"}){
			SubmitCancel sc = GameObject.Find(name).AddComponent<SubmitCancel>();
			sc.time = time;
			sc.sp = sp;
			// Only the Submit object confirms; Cancel gets confirm false.
			sc.confirm = name == "Submit";
		}
	}

	/// <summary>
	/// A new object holding a T, under parent; Transform gives the object's own.
	/// </summary>
	static T Make<T>(string name, Transform parent, bool shown) where T : Component, new(){
		GameObject g = new GameObject(name);
		g.transform.SetParent(parent);
		g.SetActive(shown);
		// Every GameObject already owns a Transform, so asking for one returns it rather than
		// adding a second. Callers set localPosition after SetParent, which replaces the world
		// position SetParent kept.
		return typeof(T) == typeof(Transform) ? g.transform as T : g.AddComponent<T>();
	}

	static OKLight[] Lights(string name, SoundPlayer sp){
		return Enumerable.Range(1, 5).Select(i => {
			OKLight light = Make<OKLight>(name + " " + i, null, true);
			// Each light starts red. The change from white happens during the build, when nothing
			// prints, so later output shows only changes from red.
			light.gameObject.AddComponent<Renderer>().material.color = Color.red;
			light.sp = sp;
			return light;
		}).ToArray();
	}
}
