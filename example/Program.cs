// The start: plays the engine's part. It makes the two objects that last across scenes, lays out the
// title (0), game (1) and result (2) scenes that the scripts expect, loads level 0 and runs the commands
// read from standard input.
using System;
using System.Globalization;
using System.Linq;
using UnityEngine;

public static class Program
{
	/// <summary>
	/// Each Frame call advances the game clock by this many seconds, so "wait 1.5" runs
	/// Math.Round(1.5 * 60) = 90 frames.
	/// </summary>
	const float FrameTime = 1 / 60f;

	public static void Main()
	{
		Boot();
		string line;
		while((line = Console.ReadLine()) != null)
		{
			Command(line);
		}
	}

	public static void Boot()
	{
		// SceneController's Awake marks its object lasting, and a level load clears only roots
		// that are not lasting. This object and its TrofiMessage child therefore outlive every
		// scene change.
		GameObject scene = Make("SceneController",null,0,0);
		SceneController controller = scene.AddComponent<SceneController>();
		// Kept inactive at z -5 under the lasting controller. It is copied when a trophy is
		// unlocked.
		controller.TrofiMessageObj = Prefab(Make("TrofiMessage",scene,0,11,-5));
		controller.TrofiMessageObj.AddComponent<TrofiMessage>().Message = controller.TrofiMessageObj.AddComponent<TextMesh>();
		GameObject sound = Make("SoundManager",null,0,0);
		sound.AddComponent<AudioSource>();
		SoundManager manager = sound.AddComponent<SoundManager>();
		// The order must follow SoundManager.BgmIndex (title, game, result), because PlayBGM picks
		// a clip by its number in this array.
		manager.Bgm = Clips("title", "game", "result");
		// The first four follow SeIndex. "GageFull" must stay at index 5.
		manager.Se = Clips("DecideButton", "GameStart", "Caution", "AttackComming", "se4", "GageFull");
		Engine.scenes[0] = TitleScene;
		Engine.scenes[1] = GameScene;
		Engine.scenes[2] = ResultScene;
		// LoadLevel only records the level. The first Frame wakes the two lasting objects and
		// builds the title scene at its end. The second Frame gives the title scripts Awake, Start
		// and a first Update, so the commands that follow meet a running title.
		Application.LoadLevel(0);
		Engine.Frame(FrameTime);
		Engine.Frame(FrameTime);
	}

	public static void Command(string line)
	{
		// Blank or all-space input gives no words, so FirstOrDefault is null and the line does
		// nothing. A third word is read only by swipe.
		string[] words = line.Split(' ', StringSplitOptions.RemoveEmptyEntries);
		string word = words.Length > 1 ? words[1] : "";
		switch(words.FirstOrDefault())
		{
		case null:
			break;
		case "tap":
			// Only an active object can be tapped, so inactive templates and hidden panels with
			// that name are passed over. The first match in creation order wins.
			GameObject target = Engine.objects.FirstOrDefault(o => o.name == word && o.activeInHierarchy);
			if(target == null)
			{
				Console.WriteLine("nothing named " + word);
				break;
			}
			// Each world unit is 32 pixels, centred on (320, 480). For example, the Ranking button
			// at (0, 3) is tapped at (320, 576).
			Vector3 point = Camera.main.WorldToScreenPoint(target.transform.position);
			// A press and a release at the same point make a tap that lasts two frames.
			Touch(point,point);
			break;
		case "swipe":
			// A swipe starts at the screen centre and moves 100 pixels unless a third word gives
			// the distance. For example, "swipe left 50" releases at (270, 480). An unknown
			// direction releases where it pressed.
			float pixels = words.Length > 2 ? Number(words[2]) : 100;
			float x = word == "left" ? -pixels : word == "right" ? pixels : 0;
			float y = word == "down" ? -pixels : word == "up" ? pixels : 0;
			Touch(new Vector3(320,480,0),new Vector3(320 + x,480 + y,0));
			break;
		// Only the right arrow is handled. "key" with any other word falls to the unknown-command
		// reply.
		case "key" when word == "right":
			Engine.Strike(KeyCode.RightArrow);
			Engine.Frame(FrameTime);
			break;
		case "wait":
			// A zero or negative time runs no frames.
			for(int i=0;i<Math.Round(Number(word) * 60);i++)
			{
				Engine.Frame(FrameTime);
			}
			break;
		case "seed":
			// Reseeding makes Random.Range repeat the same sequence for the same number.
			UnityEngine.Random.seed = int.Parse(word);
			break;
		case "show":
			// With no name, this prints every active TextMesh. The loop below then matches only
			// objects whose name is empty.
			if(word == "")
			{
				foreach(TextMesh text in Engine.components.OfType<TextMesh>().Where(t => t.gameObject.activeInHierarchy))
				{
					Console.WriteLine(text.name + ": " + text.text);
				}
			}
			// Every object with that name is reported, active or not. Positions are world
			// positions rounded to two places and printed with a dot as the decimal mark.
			foreach(GameObject obj in Engine.objects.Where(o => o.name == word))
			{
				Vector3 at = obj.transform.position;
				Console.WriteLine(obj.activeInHierarchy ? FormattableString.Invariant($"{word} at {Math.Round(at.x,2)} {Math.Round(at.y,2)}") : word + " inactive");
			}
			break;
		default:
			Console.WriteLine("unknown command: " + line);
			break;
		}
	}

	/// <summary>
	/// Invariant culture means "0.5" parses the same whatever the machine's locale.
	/// </summary>
	static float Number(string text)
	{
		return float.Parse(text, CultureInfo.InvariantCulture);
	}

	// Presses for one frame and releases for the next.
	static void Touch(Vector3 from, Vector3 to)
	{
		Engine.Press(from);
		Engine.Frame(FrameTime);
		Engine.Release(to);
		Engine.Frame(FrameTime);
	}

	/// <summary>
	/// x, y and z are local to the parent. They are set after parenting, because the parent setter
	/// keeps the old world position. A positive width adds a collider box of width by height world
	/// units, which taps and triggers use.
	/// </summary>
	static GameObject Make(string name, GameObject parent, float x, float y, float z = 0, float width = 0, float height = 0)
	{
		GameObject obj = new GameObject(name);
		obj.transform.parent = parent?.transform;
		obj.transform.localPosition = new Vector3(x,y,z);
		if(width > 0)
		{
			obj.AddComponent<Collider>().size = new Vector3(width,height,0);
		}
		return obj;
	}

	// A button: a box in front of the field.
	static GameObject Button(string name, GameObject parent, float x, float y)
	{
		// z -1 puts a button nearer the camera than anything at z 0 or more, so Raycast picks it
		// first. Its 6 by 2.5 box is 192 by 80 pixels on screen.
		return Make(name,parent,x,y,-1,6,2.5f);
	}

	static TextMesh Text(string name, GameObject parent, float x, float y)
	{
		return Make(name,parent,x,y,-1).AddComponent<TextMesh>();
	}

	// Blank placeholder clips: the audio stand-in prints their names.
	static AudioClip[] Clips(params string[] names)
	{
		return names.Select(n => new AudioClip(n)).ToArray();
	}

	// A prefab is kept inactive so that it never runs; its copies are active.
	static GameObject Prefab(GameObject obj)
	{
		obj.SetActive(false);
		return obj;
	}

	static void TitleScene()
	{
		Title title = Make("Title",null,0,0).AddComponent<Title>();
		title.MainOnj = Make("MainOnj",null,0,0);
		Button("Ranking",title.MainOnj,0,3);
		Button("Help",title.MainOnj,0,0);
		Button("Achive",title.MainOnj,0,-3);
		Button("Games",title.MainOnj,0,-6);
		// ModeObj sits 11 units to the right, past the screen's right edge at x 10 (320 pixels /
		// 32).
		title.ModeObj = Make("ModeObj",null,11,0);
		Button("Normal",title.ModeObj,0,2);
		Button("Extra",title.ModeObj,0,-2);
		Button("Start",null,0,-11);
		title.TitleLogo = Make("TitleLogo",null,0,10.5f);
		title.Help = Make("HelpPanel",null,0,0);
		// At world z -2, this 20 by 30 box covers the whole 640 by 960 screen and is nearer than
		// the buttons. While the panel is active, it takes every tap.
		Make("Helpbg",title.Help,0,0,-2,20,30);
	}

	static void GameScene()
	{
		GameMain main = Make("GameMain",null,0,0).AddComponent<GameMain>();
		// This is a full-screen box at z 10, the farthest collider in the scene, so it is hit only
		// where nothing nearer lies.
		Make("Bg",null,0,0,10,20,30);
		CharacterController player = Make("Player",null,0,2).AddComponent<CharacterController>();
		player.speedX = 0.2f;
		player.speedY = 0.5f;
		player.MoveYObj = Make("MoveYObj",player.gameObject,0,0);
		// Nested under Player through MoveYObj, so its world position adds up both parents: (0, 2)
		// while MoveYObj stays at its origin.
		player.Character = Make("Character",player.MoveYObj,0,0,0,1.5f,4);
		player.Sword = Make("Sword",player.Character,0,0);
		player.Special = Prefab(Make("Special",null,0,0,8,20,30));
		Make("Good",player.gameObject,0,0,5,4,6);
		main._Character = player;

		GameObject button = Make("SpecialButton",null,-7,-12,-1,4,4);
		button.AddComponent<SpriteRenderer>();
		main._Gage = button.AddComponent<GageScript>();
		main._Gage._character = Make("Icon",button,0,0).AddComponent<SpriteRenderer>();
		main._Gage.Gage = Prefab(Make("Gage",null,0,0));
		main._Gage.GageTime = 3;
		main._Gage.Sword = player.Sword;
		main._Gage.SpecialCollider = player.Special;

		main.PauseButton = Make("PauseButton",null,8,13,-1,3,3);
		main._Score = Text("Score",null,0,12);
		main.PauseObj = Make("PauseObj",null,0,0,-2);
		PauseScript pause = main.PauseObj.AddComponent<PauseScript>();
		pause.ScoreObj = main._Score.gameObject;
		pause._BulletNum = Text("Dodge",main.PauseObj,0,4);
		pause._BonusNum = Text("Bonus",main.PauseObj,0,2);
		Button("back",main.PauseObj,0,-4);
		Button("title",main.PauseObj,0,-8);
		// The result panel repeats the pause panel's Dodge and Bonus names, so "show Dodge"
		// reports both objects.
		main.ResultObj = Make("ResultObj",null,0,0,-2);
		main._BulletText = Text("Dodge",main.ResultObj,0,4);
		main._BonusText = Text("Bonus",main.ResultObj,0,2);
		Button("Result",main.ResultObj,0,-6);

		AttackControllerScript attacks = Make("AttackController",null,0,0).AddComponent<AttackControllerScript>();
		attacks.SpawnTime = 2;
		attacks.AttackSpeed = 5;
		attacks.Level = 3;
		attacks.AttackObj = Prefab(Make("Attack",null,0,0,1,1,1));
		attackScript attack = attacks.AttackObj.AddComponent<attackScript>();
		// Three inactive children of the Attack template, so each copy of it carries its own
		// three.
		attack.Efect = new[] { Prefab(Make("Efect",attacks.AttackObj,0,0)), Prefab(Make("Efect",attacks.AttackObj,0,0)), Prefab(Make("Efect",attacks.AttackObj,0,0)) };
		attack.GoodParticle = Prefab(Make("GoodParticle",null,0,0));
		// Prefab returns the object it deactivates, so the script goes onto the inactive RedRay
		// template.
		RedRayScript ray = Prefab(Make("RedRay",null,0,0)).AddComponent<RedRayScript>();
		ray.gameObject.AddComponent<SpriteRenderer>();
		ray.time = 0.3f;
		ray.MaxAlpha = 1;
		ray.destoryTime = 0.2f;
		attacks.RedRay = ray.gameObject;

		ScroolBgScript rocks = Make("Rocks",null,0,0).AddComponent<ScroolBgScript>();
		rocks.time = 1.5f;
		rocks._Rock = Prefab(Make("Rock",null,0,0,3));
		rocks._Rock.AddComponent<ScroolObj>().speed = 1;
		Make("RotationEfect",null,0,0).AddComponent<RotationEfectScript>().speed = 90;
	}

	static void ResultScene()
	{
		GameoverScript result = Make("GameoverScript",null,0,0).AddComponent<GameoverScript>();
		result.TitleLogo = Make("TitleLogo",null,0,10.5f);
		result.BestScore = Text("BestScore",null,0,4);
		result.Score = Text("Score",null,0,2);
		TextMesh record = Text("newRecord",null,0,6);
		record.text = "New record";
		result.newRecord = record.gameObject;
		Button("Title",null,-4,-6);
		Button("Retry",null,4,-6);
		Button("tweet",null,-4,-10);
		Button("Games",null,4,-10);
	}
}
