// Does Unity's part for the game: makes the scenes and prefabs in code (engine scenes are not
// written), builds the boot object with GameStarter and runs frames from typed commands.
using System;
using System.Linq;
using UnityEngine;

/// <summary>
/// Stands in for Unity's editor content for the game: Register maps each scene name and prefab path
/// to a builder that creates its objects in code, and Boot builds the boot object with GameStarter
/// through Engine.Build. Main then reads one command per line, and Command turns it into key
/// presses, held axes or a run of frames. After each command, Status reads the live objects and
/// reports what a player would see. Boot must run before any frames, because nothing can load a
/// scene or prefab until Register has filled the engine's tables.
/// </summary>
public static class Play
{
	// Options: --pad reports one connected game pad.
	public static void Main(string[] args)
	{
		Boot(args.Contains("--pad"));
		string line;
		// The loop ends when the game calls Application.Quit or when input runs out.
		while(!Engine.quit && (line = Console.ReadLine()) != null)
		{
			Command(line);
			Console.WriteLine(Status());
		}
	}

	public static void Boot(bool pad)
	{
		// Registering first lets anything GameStarter loads while it wakes find its builder.
		Register();
		// Set before Build, so a component that reads GetJoystickNames when it wakes already sees
		// the pad.
		Input.joysticks = pad ? new[] { "Pad" } : new string[0];
		Engine.Build(() =>
		{
			GameObject boot = new GameObject("Boot");
			boot.AddComponent<GameStarter>();
			return boot;
		});
	}

	// A KeyCode name presses that key for one frame; "axis value" holds an axis; "wait N" lets N frames pass.
	public static void Command(string line)
	{
		// RemoveEmptyEntries drops extra spaces, so "  wait   3 " still gives two words.
		string[] words = line.Split(' ', StringSplitOptions.RemoveEmptyEntries);
		KeyCode key;
		float value;
		int frames;
		// Enum.TryParse is case-sensitive, and a bare number also parses as a KeyCode value.
		if(words.Length == 1 && Enum.TryParse(words[0], out key))
		{
			// Engine.Frame clears Input.keys at its end, so the press lasts exactly one frame.
			Input.keys.Add(key);
			Engine.Frame();
		}
		else if(words.Length == 2 && words[0] == "wait" && int.TryParse(words[1], out frames))
		{
			// "wait 0" or a negative count runs no frames, and the loop also stops as soon as the
			// game quits.
			for(int i = 0; i < frames && !Engine.quit; i++)
			{
				Engine.Frame();
			}
		}
		else if(words.Length == 2 && float.TryParse(words[1], out value))
		{
			// No frame passes here, and the axis keeps its value until another command changes it,
			// e.g. "LS_Y -1" followed by "LS_Y 0".
			Input.axes[words[0]] = value;
		}
		else
		{
			Console.WriteLine("Unknown command: " + line);
		}
	}

	// What a player would see: scenes, menu panel and highlight, player and camera, the End screen.
	public static string Status()
	{
		string status = "[frame " + Engine.frame + "] scenes: "
			+ string.Join(" ", Engine.objects.Where(o => o.GetComponent<AddSceneOnLoad>() != null).Select(o => o.name));
		GameManager manager = GameManager.Instance;
		if(manager.controller != null && manager.controller.panelManager.CurrentPanel != null)
		{
			status += " | panel: " + manager.controller.panelManager.CurrentPanel.name
				+ ", button " + manager.controller.nav.buttonPosition;
		}
		if(manager.levelController != null && manager.levelController.player != null)
		{
			Transform player = manager.levelController.player.transform;
			status += " | player " + player.localPosition + " scale " + player.localScale.x.ToString("0.0")
				+ " | camera x " + CameraController.Instance.cam.transform.localPosition.x.ToString("0.0");
		}
		// Found by name, which Root gives the End scene's root.
		GameObject end = GameObject.Find(GameManager.END);
		if(end != null)
		{
			EndScreen screen = end.GetComponent<EndScreen>();
			GameObject[] parts = { screen.leftHead, screen.leftText, screen.rightHead, screen.rightText, screen.button.gameObject, screen.aButton };
			status += " | showing: " + string.Join(" ", parts.Where(p => p.active).Select(p => p.name));
		}
		return status;
	}

	public static void Register()
	{
		Engine.prefabs["Prefabs/GameManager"] = () => Holder<GameManager>("GameManager");
		Engine.prefabs["Prefabs/SoundManager"] = () => Holder<SoundManager>("SoundManager");
		Engine.prefabs["Prefabs/CameraController"] = () => Holder<CameraController>("CameraController");
		// The menu's own loader gets canLoad false, while this one gets true.
		Engine.prefabs["Prefabs/ChangeLevel"] = () => Loader(new GameObject("ChangeLevel"), true).gameObject;
		Engine.scenes[GameManager.MENU] = Menu;
		Engine.scenes[GameManager.LEVEL_1] = () => Level(GameManager.LEVEL_1, GameManager.LEVEL_2);
		Engine.scenes[GameManager.LEVEL_2] = () => Level(GameManager.LEVEL_2, GameManager.LEVEL_3);
		// Levels chain through nextLevel: 1 to 2, 2 to 3, then 3 to the End scene.
		Engine.scenes[GameManager.LEVEL_3] = () => Level(GameManager.LEVEL_3, GameManager.END);
		Engine.scenes[GameManager.END] = End;
	}

	static GameObject Holder<T>(string name) where T : Component, new()
	{
		GameObject holder = new GameObject(name);
		holder.AddComponent<T>();
		return holder;
	}

	static GameObject Root(string scene)
	{
		GameObject root = new GameObject(scene);
		// AddSceneOnLoad marks the object as a scene root, which is what Status and the tests
		// count as a loaded scene.
		root.AddComponent<AddSceneOnLoad>();
		return root;
	}

	static GameObject Child(GameObject parent, string name, float x = 0, float y = 0)
	{
		GameObject child = new GameObject(name);
		// The parent is set before the position, so x and y are relative to the parent.
		child.transform.parent = parent.transform;
		child.transform.localPosition = new Vector3(x, y, 0);
		return child;
	}

	// The growing loading visual of the menu's loading panel and of the ChangeLevel prefab.
	static MenuScale Loader(GameObject holder, bool canLoad)
	{
		MenuScale loader = holder.AddComponent<MenuScale>();
		loader.go = Child(holder, "Loading_Visual");
		// The visual starts at zero scale, with Vector3.one as its target scale.
		loader.go.transform.localScale = Vector3.zero;
		loader.scale = Vector3.one;
		loader.speed = 1;
		loader.canLoad = canLoad;
		return loader;
	}

	// A button hint: a sprite with its text below it.
	static GameObject Hint(GameObject parent, string name)
	{
		GameObject hint = Child(parent, name);
		hint.AddComponent<Sprite>();
		Child(hint, name + "_Text").AddComponent<SpriteText>();
		return hint;
	}

	static GameObject Menu()
	{
		GameObject menu = Root(GameManager.MENU);
		GameObject main = Child(menu, "Main_Panel");
		MenuNavigation nav = main.AddComponent<MenuNavigation>();
		// The buttons are listed top first: Play at y 1, then Credits at y -1.
		nav.buttons = new[] { Child(main, "Play", 0, 1).transform, Child(main, "Credits", 0, -1).transform };
		nav.buttonHighlight = Child(main, "Highlight").transform;
		// Command must set these exact axis names to move the highlight.
		nav.leftStickAxis = "LS_Y";
		nav.dpadAxis = "DPad_Y";
		GameObject about = Child(menu, "About_Panel");
		CreditsPanel credits = about.AddComponent<CreditsPanel>();
		credits.backButton = Child(about, "Back_Button");
		credits.xButton = Child(about, "X_Button");
		credits.yButton = Child(about, "Y_Button");
		// Updated after the credits panel, so the Enter that opens the credits does not also close them.
		MenuController controller = menu.AddComponent<MenuController>();
		controller.nav = nav;
		// BringIn only finds direct children of menu by name, so panel names must match Main_Panel
		// and About_Panel.
		controller.panelManager = menu.AddComponent<UIPanelManager>();
		controller.aButton = Hint(menu, "A_Button");
		controller.bButton = Hint(menu, "B_Button");
		controller.loading = Loader(Child(menu, "Loading_Panel"), false);
		return menu;
	}

	static GameObject Level(string name, string nextLevel)
	{
		GameObject level = Root(name);
		LevelController controller = level.AddComponent<LevelController>();
		controller.nextLevel = nextLevel;
		controller.resetPosition = Child(level, "Reset").transform;
		GameObject player = Child(level, "Player");
		player.transform.localScale = Vector3.one * 5;
		// The engine divides each force by this mass before adding it to the velocity.
		player.AddComponent<Rigidbody>().mass = 100;
		player.AddComponent<MoveObject>();
		// The solid floor the player stands on, its top at the player's feet.
		GameObject ground = Child(level, "Ground", 0, -52.5f);
		// The ground is 100 high at y -52.5, so its top is at -2.5, which is exactly the player's
		// feet at y 0 with scale 5. The physics step rests the player at -52.5 + (100 + 5) / 2 =
		// 0.
		ground.transform.localScale = new Vector3(1000, 100, 5);
		ground.AddComponent<Collider>();
		GameObject cam = Child(level, "Camera", 0, 5);
		cam.AddComponent<Camera>();
		CameraHandler handler = cam.AddComponent<CameraHandler>();
		handler.leftBound = -10;
		handler.rightBound = 50;
		cam.AddComponent<AudioListener>();
		cam.AddComponent<AudioListenerHandler>();
		// Boxes overlap when |dx| < (5 + 5) / 2, so the player meets the Fan once x passes 15, the
		// Spring past 35 and LevelEnd past 55.
		Trigger(level, "Fan", 20);
		Trigger(level, "Spring", 40);
		Trigger(level, "LevelEnd", 60);
		return level;
	}

	// A tall trigger box the player meets moving right.
	static void Trigger(GameObject level, string tag, float x)
	{
		GameObject trigger = Child(level, tag, x);
		// The tag matches the object's name, and the trigger sends OnTriggerEnter on the first
		// overlapping frame, then OnTriggerStay.
		trigger.tag = tag;
		// At 100 high and centred on y 0, it covers every height from -50 to 50.
		trigger.transform.localScale = new Vector3(5, 100, 5);
		trigger.AddComponent<Collider>().isTrigger = true;
	}

	static GameObject End()
	{
		GameObject end = Root(GameManager.END);
		EndScreen screen = end.AddComponent<EndScreen>();
		screen.leftHead = Child(end, "Left_Head");
		screen.leftText = Child(end, "Left_Text");
		screen.rightHead = Child(end, "Right_Head");
		screen.rightText = Child(end, "Right_Text");
		screen.button = Child(end, "Button").AddComponent<UIButton>();
		// Status reports which of these six parts are active.
		screen.aButton = Child(end, "A_Button");
		return end;
	}
}
