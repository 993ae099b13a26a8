// The start: a console host that plays the engine's part. It builds the three scenes the scripts
// expect, runs their frames through the engine stand-in in stubs/, turns typed commands into input
// and prints the screen after each.
using System;
using System.Linq;
using System.Reflection;
using System.Text;
using UnityEngine;
using UnityEngine.Advertisements;

public static class Host
{
	public const string Usage = "commands: tap X Y | hold S | wait S | press N | key Escape|Home | drag DY | ad finished|skipped|failed | quit";
	/// <summary>
	/// Set by Numbers as a side effect. Each case reads it only after its own Numbers guard has
	/// passed, so values from an earlier command are never used.
	/// </summary>
	static float[] numbers;

	/// <summary>The optional argument is the menu's language.selectedLanguage: 0 English, 1 Chinese.</summary>
	public static void Main(string[] args)
	{
		Console.WriteLine(Usage);
		// args[0] goes to int.Parse, so a non-numeric argument throws before anything is shown.
		Console.Write(Start(args.Length > 0 ? int.Parse(args[0]) : 0));
		string line;
		// Stops once a script has quit, when input ends, or on a line that trims to quit.
		while (!Application.hasQuit && (line = Console.ReadLine()) != null && line.Trim() != "quit") {
			Console.Write(Do(line));
		}
	}

	public static string Start(int selectedLanguage)
	{
		// Menu captures selectedLanguage, so every later load of MenuScene rebuilds with the same
		// language. Calling Start again overwrites all three builders.
		Engine.Builders["MenuScene"] = () => Menu(selectedLanguage);
		Engine.Builders["levelScene"] = Level;
		Engine.Builders["SkinShopScene"] = () => Art(new GameObject("Main Camera").AddComponent<SkinShopScript>());
		Engine.Load("MenuScene");
		// Runs one frame so that Awake, Start and OnGUI have run before the first screen is
		// printed.
		Engine.Frame();
		return Show();
	}

	/// <summary>Runs the frames of one typed command and returns the screen, or the usage line.</summary>
	public static string Do(string line)
	{
		string[] w = line.Split(' ', StringSplitOptions.RemoveEmptyEntries);
		// Cleared first, so Show lists only the sounds and calls made by this command.
		Engine.Heard.Clear();
		switch (w.FirstOrDefault()) {
		case "tap" when Numbers(w, 2):
			Input.mousePosition = new Vector3(numbers[0], numbers[1]);
			// Held for one frame only, so in that frame Input.down (held and not wasHeld) is true
			// for GetMouseButtonDown.
			Input.held = true;
			Engine.Frame();
			Input.held = false;
			break;
		case "hold" when Numbers(w, 1):
			Input.mousePosition = new Vector3(Screen.width / 2, Screen.height / 2);
			Input.held = true;
			// One frame less, because the trailing frame below adds one: hold 1 gives round(59) =
			// 59 frames plus 1, so 60 frames, one second.
			Frames(numbers[0] - Time.deltaTime);
			break;
		case "wait" when Numbers(w, 1):
			Frames(numbers[0]);
			break;
		case "press" when Numbers(w, 1):
			// The Nth button drawn in the next OnGUI returns true. Frame resets Click to 0
			// afterwards.
			Engine.Click = (int)numbers[0];
			Engine.Frame();
			break;
		// IsDefined rejects numeric text such as "5", which TryParse would otherwise accept.
		case "key" when w.Length == 2 && Enum.TryParse(w[1], out KeyCode key) && Enum.IsDefined(key):
			Input.released = key;
			Engine.Frame();
			break;
		case "drag" when Numbers(w, 1):
			Input.touches = new[] { new Touch { phase = TouchPhase.Moved, deltaPosition = new Vector2(0, numbers[0]) } };
			Engine.Frame();
			break;
		case "ad" when w.Length == 2 && Enum.TryParse(w[1], true, out ShowResult result) && Enum.IsDefined(result):
			// The callback runs straight away here, and the trailing frame then shows its effect.
			Advertisement.Close(result);
			break;
		default:
			return Usage + "\n";
		}
		if (!Application.hasQuit) {
			// Every valid command gets this one extra frame, unless the game has quit.
			Engine.Frame();
		}
		// Clears the press left by hold, whose frames keep the mouse down.
		Input.held = false;
		return Show();
	}

	static bool Numbers(string[] w, int count)
	{
		// Text that does not parse, or is infinite, becomes NaN so the check below fails. Extra
		// words fail the count.
		numbers = w.Skip(1).Select(s => float.TryParse(s, out float n) && float.IsFinite(n) ? n : float.NaN).ToArray();
		return numbers.Length == count && !numbers.Any(float.IsNaN);
	}

	static void Frames(float seconds)
	{
		// seconds × 60 rounded: wait 0.25 gives 15 frames, and wait 0 or a negative time gives
		// none.
		for (int i = 0; i < Math.Round(seconds * 60); i++) {
			Engine.Frame();
		}
	}

	/// <summary>The scene, what OnGUI drew, the visible objects, and the sounds and calls of the last command.</summary>
	public static string Show()
	{
		StringBuilder s = new StringBuilder("== " + Engine.SceneName + " ==\n");
		foreach (string d in Engine.Drawn) {
			s.Append(d.Replace("\n", " | ")).Append('\n');
		}
		// Only layer-0 objects with a Renderer are listed: the four sticks and the in-scene Ball,
		// but not the camera.
		foreach (GameObject o in Engine.Objects.Where(o => o.layer == 0)) {
			Renderer r = o.GetComponent<Renderer>();
			if (r == null) {
				continue;
			}
			Vector3 p = o.transform.position, scale = o.transform.localScale;
			s.Append($"{o.name} at ({p.x:0.00}, {p.y:0.00}) scale ({scale.x:0.00}, {scale.y:0.00}) ");
			s.Append(r is SpriteRenderer sprite ? "sprite " + sprite.sprite : "" + r.materials[0].color).Append('\n');
		}
		foreach (string h in Engine.Heard) {
			s.Append(h).Append('\n');
		}
		s.Append(Advertisement.isShowing ? "an ad is showing: close it with ad finished|skipped|failed\n" : "");
		return s.Append(Application.hasQuit ? "the game has quit\n" : "").ToString();
	}

	static void Menu(int selectedLanguage)
	{
		GameObject menu = new GameObject("Main Camera") { tag = "MainCamera" };
		Art(menu.AddComponent<menuScript>());
		menu.AddComponent<ShowVideo>();
		menu.AddComponent<TuiChu>();
		menu.AddComponent<language>().selectedLanguage = selectedLanguage;
		menu.AddComponent<AudioSource>();
	}

	static void Level()
	{
		GameObject camera = new GameObject("Main Camera") { tag = "MainCamera" };
		// The first Ball is made outside the scene and given to goldOne as the object it copies.
		Art(camera.AddComponent<goldOne>()).ballGO = MakeBall(false);
		camera.AddComponent<ShowAD>();
		camera.AddComponent<AudioSource>();
		MakeBall(true);
		// Four sticks 2.5 units from the centre, each tagged Stick, with a Renderer and a box
		// collider.
		Stick<MoveUp>("Up", 0, 2.5f, 0.2f, 1);
		Stick<MoveDown>("Down", 0, -2.5f, 0.2f, 1);
		Stick<MoveLeft>("Left", -2.5f, 0, 1, 0.2f);
		Stick<MoveRight>("Right", 2.5f, 0, 1, 0.2f);
		// AudioSource.Play reports its object's name, so these names become the "sound:" lines on
		// the screen.
		new GameObject("popAudio").AddComponent<AudioSource>();
		new GameObject("goldColl").AddComponent<AudioSource>();
	}

	static GameObject MakeBall(bool inScene)
	{
		GameObject ball = new GameObject("Ball", inScene);
		ball.AddComponent<SpriteRenderer>().sprite = new Sprite { name = "defaultBubble" };
		ball.AddComponent<CircleCollider2D>().radius = 0.5f;
		Art(ball.AddComponent<Ball>());
		return ball;
	}

	static void Stick<T>(string name, float x, float y, float width, float height) where T : Component, new()
	{
		GameObject stick = new GameObject(name) { tag = "Stick" };
		stick.transform.position = new Vector3(x, y);
		stick.transform.localScale = new Vector3(width, height, 1);
		stick.AddComponent<Renderer>();
		stick.AddComponent<BoxCollider2D>();
		stick.AddComponent<T>();
	}

	/// <summary>Fills each empty texture and sprite field with a blank one named after the field, as the scene's art.</summary>
	static T Art<T>(T script)
	{
		// Fills only public fields that are still null, of type Texture or Sprite, so values set
		// before are kept.
		foreach (FieldInfo f in typeof(T).GetFields().Where(f => f.GetValue(script) == null)) {
			if (f.FieldType == typeof(Texture)) {
				f.SetValue(script, new Texture { name = f.Name });
			} else if (f.FieldType == typeof(Sprite)) {
				f.SetValue(script, new Sprite { name = f.Name });
			}
		}
		return script;
	}
}
