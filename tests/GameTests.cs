/*
 * Plays the room through Program.Step one line per frame, swapping standard output for a fresh
 * writer on each batch of lines and asserting on the printed log. The constructor reloads the room
 * before every test, so each test starts at the start spot facing the Door. Turning is done by
 * index difference in Around, and the story is driven by reading the screen's puzzle, side and
 * time to press the matching controls. Engine state, input and the console are shared statics, so
 * tests run one at a time.
 */
using System;
using System.IO;
using System.Linq;
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>
/// Each test plays the room as the start builds it, a frame a line, and reads what it prints.
/// </summary>
public class GameTests {

	/// <summary>
	/// The digits to enter for each value GetTime returns. Index 1 is pressed as Key 1, Key 6, Key
	/// 0, Key 0, then Submit.
	/// </summary>
	static readonly string[] times = new string[]{"0100","1600","1100","0800","1900","0000","0500","1700","1800","2000"};
	/// <summary>
	/// Index in Around that the view points at. It starts at 0, the Door, because the room is
	/// reloaded for each test.
	/// </summary>
	int facing;

	public GameTests(){
		// The cursor state is static and outlives a scene, so it is freed first. A Locked state
		// seen later therefore comes from this room's load.
		Cursor.lockState = CursorLockMode.None;
		// Called with no lines, Play only swaps in a new writer, so the load frame's output is
		// thrown away.
		Play();
		Program.Load("Room");
	}

	static string Play(params string[] lines){
		StringWriter output = new StringWriter();
		Console.SetOut(output);
		foreach(string line in lines){
			Program.Step(line);
		}
		return output.ToString();
	}

	/// <summary>
	/// Turns to face the thing and presses Use.
	/// </summary>
	string Use(string name){
		int i = Array.IndexOf(Program.Around, name);
		// One index step is written as Mouse X 6, so turning from Door (0) to Bed (2) sends "Mouse
		// X 12". Use is pressed on the next frame.
		string turn = "Mouse X " + (i - facing) * 6;
		facing = i;
		return Play(turn, "Use");
	}

	static DoorScreen Screen => GameObject.Find("Screen").GetComponent<DoorScreen>();
	static Transform Find(string name) => GameObject.Find(name).transform;

	string Trap(){
		// Use on the door plus two more Use presses give the three door lines heard in
		// TheDoorsLinesSetTheTrap. The empty line runs one frame after the last press.
		return Use("Door") + Play("Use", "Use", string.Empty);
	}

	/// <summary>
	/// Answers the screen's current prompt right, as a player who can read it would.
	/// </summary>
	string Answer(){
		DoorScreen rs = Screen;
		if(rs.GetPuzzle() == 4){
			// Puzzle 4 is typed on the number keys and submitted. Every other puzzle is one press
			// of a wheel (puzzle 1) or a button, on the side the screen reports.
			return string.Concat(times[rs.GetTime()].Select(c => Use("Key " + c))) + Use("Submit");
		}
		return Use((rs.GetPuzzle() == 1 ? "Wheel" : "Button") + (rs.GetSide() == LeftRightEnum.LEFT ? " L" : " R"));
	}

	string Wrong(string thing){
		// The same kind of control on the opposite side, which is a wrong answer.
		return Use(thing + (Screen.GetSide() == LeftRightEnum.LEFT ? " R" : " L"));
	}

	static void Near(Vector3 expected, Vector3 actual){
		// Vectors are compared by their printed form, rounded to two places, so smaller float
		// error is ignored.
		Assert.Equal(expected.ToString(), actual.ToString());
	}

	[Fact]
	public void MenuLoadsTheRoomAndQuits(){
		Program.Load("Menu");
		Assert.Null(GameObject.Find("Player"));
		// The click's own frame runs SceneLoad and then builds the room, so the Player and
		// "looking at Door" appear within this one step.
		string o = Play("click Menu SceneLoad Room");
		Assert.Contains("loading Room", o);
		Assert.Contains("Loading: shown", o);
		Assert.Contains("looking at Door", o);
		Assert.NotNull(GameObject.Find("Player"));
		Program.Load("Menu");
		Assert.Contains("quit", Play("click Menu Quit"));
		Assert.True(Engine.quit);
		// quit is static, so it is cleared for the tests that follow.
		Engine.quit = false;
	}

	[Fact]
	public void WalkingFollowsTheFacingAndOnlyTheCameraTilts(){
		Assert.Equal(CursorLockMode.Locked, Cursor.lockState);
		Transform player = Find("Player");
		Play("Vertical 1");
		Near(new Vector3(0, 0, 0.2f), player.position);
		// After the turn the player faces +x. Forward adds 0.2 to x and right takes 0.2 off z, so
		// the player goes from (0, 0, 0.2) to (0.2, 0, 0).
		Play("Mouse X 45", "Vertical 1", "Horizontal 1");
		Near(new Vector3(0.2f, 0, 0), player.position);
		// Mouse Y tilts only the camera: the player still faces (1, 0, 0), while the camera looks
		// 30° up (sin 30° = 0.5).
		Play("Mouse Y 15");
		Near(new Vector3(1, 0, 0), player.TransformDirection(Vector3.forward));
		Near(new Vector3(0.87f, 0.5f, 0), Find("Camera").TransformDirection(Vector3.forward));
	}

	[Fact]
	public void UseReachesTwoMetresAndSkipsAColliderThatIsOff(){
		Assert.Contains("sound: bed 1", Use("Bed"));
		// Three frames backward put the bed out of reach. Walking back restores the reach, and
		// then turning off the collider alone is enough to miss the bed.
		Assert.DoesNotContain("sound:", Play("Vertical -1", "Vertical -1", "Vertical -1", "Use"));
		Play("Vertical 1", "Vertical 1", "Vertical 1");
		GameObject.Find("Bed").GetComponent<Collider>().enabled = false;
		Assert.DoesNotContain("sound:", Play("Use"));
	}

	[Fact]
	public void TheBoxIsHeldThenThrownAlongTheFacing(){
		string o = Use("Box");
		Assert.Contains("Box: held by Hand", o);
		Transform box = Find("Box");
		Near(Find("Hand").position, box.position);
		o = Play("Use");
		Assert.Contains("Box: dropped", o);
		// The Box is at index 9 (108°), and the push is 1000 along that facing. The velocity is
		// force × 0.02 = (19.02, 0, -6.18), so one 0.1 s frame moves the box (1.902, 0, -0.618).
		Assert.Contains("Box: pushed (951.06, 0, -309.02)", o);
		Vector3 from = box.position;
		Play(string.Empty);
		Near(from + new Vector3(1.902f, 0, -0.618f), box.position);
	}

	[Fact]
	public void StoryObjectsPlayTheirLines(){
		string o = Use("Bed") + Play("Use", "Use", "Use");
		// The bed plays its three clips in order and starts over on the fourth use.
		Assert.Equal(new string[]{"sound: bed 1", "sound: bed 2", "sound: bed 3", "sound: bed 1"}, o.Split('\n').Where(l => l.StartsWith("sound:")).Select(l => l.Trim()));
		Assert.Matches("sound: button [123]", Use("Key 3"));
		o = Use("Plant");
		Assert.Contains("sound: plant_first", o);
		o = Play("Use");
		Assert.DoesNotContain("plant_first", o);
		// The plant's first-use clip plays once; later uses pick one of the three ouch clips.
		Assert.Matches("sound: plant_ouch [123]", o);
	}

	[Fact]
	public void TheDoorsLinesSetTheTrap(){
		string o = Trap();
		// The order is checked exactly. Removing "\r" keeps the check working with either line
		// ending.
		Assert.Contains("sound: door 1\nsound: door 2\nsound: door 3\nPC: Collider off\nScreen: DoorScreen on", o.Replace("\r", string.Empty));
		Assert.Contains("AHSS: \"Reset Protocol\"", o);
		Assert.Contains("Door 1: shown", o);
		Assert.Matches("Screen: (red|green)", o);
		Assert.Contains("sound: p_keys 1", Use("Door"));
		Assert.DoesNotContain("sound: rug", Use("Rug"));
		// With its collider off, the PC is no longer hit, so the view reports nothing and no pc
		// clip plays.
		string pc = Use("PC");
		Assert.Contains("looking at nothing", pc);
		Assert.DoesNotContain("sound: pc", pc);
	}

	[Fact]
	public void PuzzlesLightInTurnAndAWrongAnswerResetsThem(){
		Trap();
		Answer();
		// After one right answer, a wrong side turns Light 1 back to red, whether the wrong
		// control is a wheel or a button.
		Assert.Contains("Light 1: red", Wrong("Wheel"));
		Answer();
		Assert.Contains("Light 1: red", Wrong("Button"));
		// Each round of five right answers turns Lights 1 to 5 green, then turns that round's
		// Level light green, opens that round's door and raises the puzzle number by one.
		for(int p = 0; p < 4; ++p){
			string o = string.Empty;
			for(int k = 1; k <= 5; ++k){
				o = Answer();
				Assert.Contains("Light " + k + ": green", o);
			}
			Assert.Contains("Level " + (p + 1) + ": green", o);
			Assert.Contains("Door " + (p + 1) + ": Open=True", o);
			Assert.Equal(p + 1, Screen.GetPuzzle());
		}
		Assert.Contains("Light 1: green", Answer());
		Assert.Contains("Time: \"9\"", Use("Key 9"));
		Assert.Contains("Time: \"\"", Use("Cancel"));
		Assert.Equal(4, Screen.GetPuzzle());
		// Cancel cleared the typed time, so this submits the lone 9. The 20 empty frames, 2 s of
		// engine time, let the reset to puzzle 0 show.
		string reset = Use("Key 9") + Use("Submit") + Play(Enumerable.Repeat(string.Empty, 20).ToArray());
		Assert.Contains("Light 1: red", reset);
		Assert.Contains("Level 4: red", reset);
		Assert.Contains("Door 1: Open=False", reset);
		Assert.Equal(0, Screen.GetPuzzle());
	}

	[Fact]
	public void ThePrinterCopiesTheCurrentPuzzlesHint(){
		Trap();
		for(int k = 0; k < 5; ++k){
			Answer();
		}
		string o = Use("Printer");
		// After the first puzzle's five answers, the printer copies Hint 2.
		Assert.Contains("Hint 2(Clone): at (1.6, 1.6, -0.75)", o);
		Assert.Contains("sound: paper", o);
	}

	[Fact]
	public void AfterTheFifthPuzzleTheKeysOpenTheWay(){
		Trap();
		string o = string.Empty;
		// Twenty-five answers are five rounds of five, with the fifth round on the keys.
		for(int k = 0; k < 25; ++k){
			o += Answer();
		}
		o += Play(string.Empty);
		Assert.Contains("Last door: shown", o);
		Assert.Contains("Screen text: \"DISENGAGED\"", o);
		Assert.Contains("AHSS: \"A. H. S. S.\"", o);
		Assert.False(GameObject.Find("GameStoryManager").GetComponent<SoundPlayer>().trap);
		o = Use("Rug");
		Assert.Contains("sound: rug 1", o);
		Assert.Contains("sound: key", o);
		// The key clip plays only on the first rug use after the way opens.
		Assert.DoesNotContain("sound: key", Play("Use"));
		o = Use("Door");
		foreach(string seen in new string[]{"Win: shown", "cursor: free", "Player: KeyBoardMove off", "Camera: PlayerUseCommand off", "GameStoryManager: PauseControl off", "sound: trump"}){
			Assert.Contains(seen, o);
		}
	}

	[Fact]
	public void CancelPausesAndResumes(){
		string o = Play("Cancel");
		foreach(string seen in new string[]{"Pause: shown", "Normal: hidden", "Player: KeyBoardMove off", "Camera: PlayerUseCommand off", "cursor: free"}){
			Assert.Contains(seen, o);
		}
		o = Play("Cancel");
		foreach(string seen in new string[]{"Pause: hidden", "Normal: shown", "Player: KeyBoardMove on", "Camera: PlayerUseCommand on", "cursor: locked"}){
			Assert.Contains(seen, o);
		}
		// Cancel pauses, the click unpauses through SetPause(false), and Cancel pauses again, so
		// movement ends off.
		Play("Cancel", "click GameStoryManager SetPause false", "Cancel");
		Assert.NotNull(GameObject.Find("Pause"));
		Assert.False(Find("Player").GetComponent<KeyBoardMove>().enabled);
	}

	[Fact]
	public void DoorScriptOpensAndCloses(){
		Assert.Contains("Door: Open=True", Play("click Door Open"));
		Assert.Contains("Door: Open=False", Play("click Door Close"));
	}
}
