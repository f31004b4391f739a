/*
 * Runs a chain of two-choice puzzles on this object's screen and tracks progress with a row of
 * answer lights and a row of level lights. Each Next call draws a random prompt for the current
 * puzzle type and stores the correct side or place index, which buttons, wheels and the time panel
 * read back through GetSide and GetTime. Passing true also lights one more light for the answer
 * just given. Update watches the row: when it is full, a level light comes on, the next type
 * starts and a door opens. Reset returns to the first type and closes every door opened so far.
 */
using UnityEngine;
using System.Collections;

public class DoorScreen : MonoBehaviour {
	/// <summary>
	/// A number from this list makes RIGHT the correct answer in NextNumber, and a number from the
	/// next list makes LEFT correct.
	/// </summary>
	static int[] primes = new int[]{2,3,5,7,11,13,17,19,23,29,31,37,41,43,47,53,59,61,67,71,73,79,83,89,97,101};
	static int[] nonprimes = new int[]{1,4,6,8,9,10,12,14,24,27,30,36,42,44,49,54,62,63,69,70,77,81,86,88,92,100};
	/// <summary>
	/// Indexed by time; SubmitCancel compares the typed digits with the entry at the same index in
	/// its own array.
	/// </summary>
	static string[] places = new string[]{"Tokyo","London","New York","Los Angeles","Moscow","Beijing","Wellington","Budapest","Cape Town","Dubai"};
	enum PuzzleType{COLOR,WHEEL,SIDE,PRIME,TIME};
	private PuzzleType type;

	public Transform[] doors;
	public OKLight[] lights = new OKLight[5];
	private Material mat;
	private Renderer rend;
	private LeftRightEnum side;
	private int time;
	private TextMesh text;
	public TextMesh ahss;
	public OKLight[] level;
	public GameObject lastdoor;
	/// <summary>
	/// thislight counts lit lights in the current row; levellight counts solved puzzles and indexes
	/// both level and doors.
	/// </summary>
	private int thislight;
	private int levellight;
	public SoundPlayer sp;
	// Use this for initialization
	void Start () {
		rend = GetComponent<Renderer>();
		mat = rend.material;
		text = GetComponentInChildren<TextMesh>();
		type = PuzzleType.COLOR;
		ahss.characterSize = 0.03f;
		ahss.text = "Reset Protocol";
		lastdoor.SetActive(false);

		// levellight is still 0 here, so only door 0 runs its closing animation; Next(false) then
		// shows the first prompt without lighting anything.
		StartCoroutine(ResetAnimation(levellight));
		Next(false);
	}

	private void NextColor(bool answer){
		text.text = string.Empty;
		// A red screen makes LEFT correct and a green screen makes RIGHT correct.
		if(Random.value >= 0.5f){
			mat.color = Color.red;
			side = LeftRightEnum.LEFT;
		}
		else{
			mat.color = Color.green;
			side = LeftRightEnum.RIGHT;
		}
		ToggleLights(answer);
	}
	private void NextSide(bool answer){
		mat.color = Color.white;
		text.characterSize = 0.03f;
		if(Random.value >= 0.5f){
			text.text = "LEFT";
			side = LeftRightEnum.LEFT;
		}
		else{
			text.text = "RIGHT";
			side = LeftRightEnum.RIGHT;
		}
		ToggleLights(answer);
	}
	private void NextDirection(bool answer){
		mat.color = Color.white;
		text.characterSize = 0.1f;
		// '-' maps to LEFT and '+' to RIGHT, matching WheelUse, where LEFT turns the wheel
		// counter-clockwise.
		if(Random.value >= 0.5f){
			text.text = "-";
			side = LeftRightEnum.LEFT;
		}
		else{
			text.text = "+";
			side = LeftRightEnum.RIGHT;
		}
		ToggleLights(answer);
	}
	private void NextNumber(bool answer){
		mat.color = Color.white;
		text.characterSize = 0.05f;
		if(Random.value >= 0.5f){
			text.text = string.Empty+primes[Random.Range(0,primes.Length)];
			side = LeftRightEnum.RIGHT;
		}
		else{
			text.text = string.Empty+nonprimes[Random.Range(0,nonprimes.Length)];
			side = LeftRightEnum.LEFT;
		}
		ToggleLights(answer);
	}
	private void NextTime(bool answer){
		mat.color = Color.white;
		// Redraws until the index differs from the previous one, so the same place never shows
		// twice in a row.
		int r = time;
		while(time == r){
			time = Random.Range(0,places.Length);
		}
		text.characterSize = 0.013f;
		text.text = places[time];
		ToggleLights(answer);
	}

	/// <summary>
	/// answer is true only after a correct input; the light is lit after the new prompt is drawn,
	/// so thislight counts correct answers so far.
	/// </summary>
	public void Next(bool answer){

		switch(type){
			case PuzzleType.COLOR:
				NextColor(answer);
				break;
			case PuzzleType.SIDE:
				NextSide(answer);
				break;
			case PuzzleType.WHEEL:
				NextDirection(answer);
				break;
			case PuzzleType.PRIME:
				NextNumber(answer);
				break;
			case PuzzleType.TIME:
				NextTime(answer);
				break;
		}
	}

	/// <summary>
	/// Order matters: the row lights and thislight are cleared before Next(false), and the door at
	/// levellight opens before the counter moves on, so door k opens once puzzle k is solved.
	/// </summary>
	private void NextPuzzle(){
		level[levellight].GoodAnswer();
		type = (PuzzleType) ((int)type+1);
		thislight = 0;
		for (int i = 0; i < lights.Length; ++i) {
			lights[i].BadAnswer();
		}
		Next(false);
		StartCoroutine(OpenAnimation(levellight));
		++levellight;

	}

	/// <summary>
	/// A wrong answer goes to Reset and never reaches here with true, so this only lights the next
	/// light in the row.
	/// </summary>
	private void ToggleLights(bool answer){
		if(answer){
			lights[thislight].GoodAnswer();
			++thislight;
		}
	}

	void Update(){
		
		// While the final door object is active, both screens show the disengaged text every frame
		// and the sound player's trap flag stays cleared.
		if(lastdoor.activeSelf){
			ahss.characterSize = 0.04f;
			ahss.text = "A. H. S. S.";
			text.characterSize = 0.013f;
			text.text = "DISENGAGED";
			sp.trap = false;
		}
		// Fires on the frame the row fills; NextPuzzle zeroes thislight, so it runs once for each
		// solved puzzle.
		if(thislight == lights.Length&&levellight<=level.Length){
			NextPuzzle();
		}
		// Once levellight reaches level.Length, the door animation runs for that index (an index
		// past the doors array activates lastdoor instead), and the counter then wraps to 0.
		if(levellight == level.Length){
			StartCoroutine(OpenAnimation(levellight));
			levellight = 0;
		}

	}
		
	/// <summary>
	/// Clears both light rows and returns to the first type; levellight goes to the closing
	/// animation before it is zeroed, so every opened door shuts, highest first.
	/// </summary>
	public void Reset(){
		thislight = 0;
		type = PuzzleType.COLOR;
		for (int i = 0; i < lights.Length; ++i) {
			lights[i].BadAnswer();
		}
		for( int i = 0 ; i < level.Length; ++i) {
			level[i].BadAnswer();
		}

		StartCoroutine(ResetAnimation(levellight));
		levellight = 0;
		Next(false);
	}
	public int GetPuzzle(){
		return (int) type;
	}
	public LeftRightEnum GetSide(){
		return side;
	}
	public int GetTime(){
		return time;
	}


	/// <summary>
	/// Walks from door x down to door 0, reactivating and closing each one 0.4 s apart and then
	/// hiding the door closed before it; prev starts at 0, so nothing is hidden on the first step,
	/// and door 0 is never hidden.
	/// </summary>
	private IEnumerator ResetAnimation(int x){
		int prev = 0;
		for (int i = x; i >=0; --i) {
			doors[i].gameObject.SetActive (true);
			doors[i].GetComponent<Animator>().SetBool("Open",false);
			sp.PlaySound(doors[i].gameObject,"Slide");
			yield return new WaitForSeconds(0.4f);
			if(prev != 0){
				doors[prev].gameObject.SetActive(false);
			}
			sp.PlaySound(doors[i].gameObject,"Bang");
			prev = i;
		}


	}
	/// <summary>
	/// Opens door i and activates door i+1 behind it, then hides door i after 0.4 s; an index at or
	/// past doors.Length skips the doors and activates lastdoor.
	/// </summary>
	private IEnumerator OpenAnimation(int i){
		if(i<= doors.Length - 1){
			doors[i].GetComponent<Animator>().SetBool("Open",true);
			if(i<doors.Length-1){
				doors[i+1].gameObject.SetActive(true);
			}
		}
		sp.PlaySound(gameObject,"Slide");
		if(i>=doors.Length){
			lastdoor.SetActive(true);
		}
		else{
			yield return new WaitForSeconds(0.4f);
			doors[i].gameObject.SetActive(false);
		}

	}


}
