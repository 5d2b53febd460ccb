// The start: does the host's part and no more. It points the engine stand-in's paths at
// StreamingAssets and a data folder, registers the scenes and the prefabs that carry game
// scripts, starts the loading scene and runs frames, fed by input lines.
using System;
using System.IO;
using UnityEngine;

public static class GameHost
{
	/// <summary>
	/// Each name is both the child's name under _Menu and, with O_ in front, its script; a name
	/// with no matching type gets a bare object.
	/// </summary>
	static readonly string[] screens = {
		"M_BG", "M_Menu", "M_Options", "M_Profiles", "M_ProfDelete", "M_ProfNew", "M_Scores", "M_Help", "M_NewPlayer",
		"M_Console", "M_GamePause", "M_Quit", "M_Adventure", "M_Arcade", "M_Relax", "M_LevelResult", "M_LevelComplete",
		"M_Difficulty", "M_TimeIsUpTable", "M_TimeIsUp", "M_Congratulations", "M_CongratulationsTable", "M_Extras",
		"M_BuyNow", "M_BuyNowELVINEX", "M_RateItNow", "M_Achievements", "M_Credits", "M_ResetGame", "M_YouLoseTable",
		"M_YouLose", "M_Language", "M_LanguageConfirm" };
	static int shownLevel = -1;

	// assets: the StreamingAssets folder; data: where Config.plist and the players live,
	// the application's own data folder inside it (play.url lies beside that).
	public static void Setup(string assets, string data)
	{
		// Setup may run again, so shownLevel is reset below too; the first menu level is then
		// printed again.
		Loop.Reset();
		Application.streamingAssetsPath = assets;
		Application.persistentDataPath = data;
		Application.dataPath = Path.Combine(data, "Data");
		// Created here so saving players has a folder to write to.
		Directory.CreateDirectory(Application.dataPath);
		shownLevel = -1;
		// The project's Script Execution Order: res first, O_Menu after the screens it switches off.
		Loop.executionOrder["res"] = -100;
		Loop.executionOrder["O_Menu"] = 100;

		Scene("_Loading", () => Root("_Loading", "O_M_Loading"));
		Scene("_Intro", () =>
		{
			GameObject intro = Root("_Intro", "O_M_Intro");
			Child(intro, "camera", "Camera", "AudioListener", "FrostEffect");
			Child(intro, "Cursor", "O_Cursor");
		});
		Scene("_Gameplay", () =>
		{
			GameObject menu = Root("_Menu", "O_Menu");
			Child(menu, "Camera2d", "Camera", "FrostEffect");
			Child(menu, "Cursor", "O_Cursor");
			Child(menu, "mat", "mat");
			foreach (string screen in screens) Child(menu, screen, "O_" + screen);
			// O_Gameplay.Awake looks up this Editor child and fails if it is missing.
			Child(Root("_Gameplay", "O_Gameplay"), "Editor");
			Root("BG", "BG");
			Root("Camera", "Camera", "AudioListener", "O_Audio");
			Root("res", "res");
			Root("CallUnityCode", "CallUnityCode");
		});
		// Registers BG01p to BG08p under BG/BG0np. Registering turns each into an asset, so it
		// leaves the scene roots.
		for (int n = 1; n <= 8; n++) Resources.Register("BG/BG0" + n + "p", Root("BG0" + n + "p", "BGa"));
		Debug.Log("Host: assets " + assets + ", data " + data);
	}

	public static void Start() { Loop.LoadScene("_Loading"); }

	static void Scene(string name, Action build)
	{
		Loop.RegisterScene(name, () => { Console.WriteLine("scene " + name); build(); });
	}

	static GameObject Root(string name, params string[] components)
	{
		var go = new GameObject(name);
		foreach (string c in components)
		{
			// Game scripts are looked up first, then engine types. A name found in neither is
			// skipped silently.
			Type type = Type.GetType(c + ", Assembly-CSharp") ?? Type.GetType("UnityEngine." + c + ", UnityEngine");
			if (type != null) go.AddComponent(type);
		}
		return go;
	}
	static GameObject Child(GameObject parent, string name, params string[] components)
	{
		GameObject go = Root(name, components);
		go.transform.parent = parent.transform;
		return go;
	}

	// One frame, then the menu level if it changed.
	public static void Frame()
	{
		Loop.Step();
		if (O_Menu.menu && O_Menu.menuLevel != shownLevel)
		{
			shownLevel = O_Menu.menuLevel;
			Console.WriteLine("menu level " + shownLevel);
		}
	}

	// One input line: click PATH, key KEYCODE..., type TEXT, wait SECONDS, native METHOD ARG, quit.
	public static void Execute(string line)
	{
		// Split only once, so TEXT and ARG may hold spaces.
		string[] parts = line.Trim().Split(new[] { ' ' }, 2);
		string arg = parts.Length > 1 ? parts[1].Trim() : string.Empty;
		switch (parts[0])
		{
			case "click":
				// One frame with the pointer over the object, then the press, which lasts one
				// frame.
				Input.pointerObject = GameObject.Find(arg);
				Frame();
				Input.PressMouse(0);
				Frame();
				break;
			case "key":
				// Names may be joined by spaces or plus signs, all pressed in the same frame. A
				// name that is not a KeyCode makes Enum.Parse throw.
				foreach (string key in arg.Split(' ', '+')) Input.PressKey((KeyCode)Enum.Parse(typeof(KeyCode), key));
				Frame();
				break;
			case "type":
				Input.Type(arg);
				Frame();
				break;
			case "wait":
				// Seconds over the frame step, rounded; with a step of 0.02, "wait 1" runs 50
				// frames. The invariant culture makes "0.5" parse on any locale. It stops early
				// once quitted.
				for (int n = Mathf.RoundToInt(float.Parse(arg, System.Globalization.CultureInfo.InvariantCulture) / Loop.step); n > 0 && !Application.quitted; n--) Frame();
				break;
			case "native":
				// the native layer's UnitySendMessage("CallUnityCode", METHOD, ARG)
				string[] call = (arg + " ").Split(new[] { ' ' }, 2);
				GameObject receiver = GameObject.Find("/CallUnityCode");
				// call[1] always exists because of the appended space, so a method given no
				// argument gets an empty string.
				if (receiver) receiver.SendMessage(call[0], call[1].Trim());
				else Console.WriteLine("no CallUnityCode object: " + line);
				Frame();
				break;
			case "quit":
				Application.Quit();
				// Quit only asks; the quit happens at the end of a frame, after OnApplicationQuit,
				// and a CancelQuit keeps the loop running.
				Execute("wait 1");
				break;
			case "":
				break;
			default:
				Console.WriteLine("unknown input: " + line);
				break;
		}
	}

	public static void Main(string[] args)
	{
		string root = FindRoot();
		// A first argument replaces the data folder; it is made absolute.
		string data = args.Length > 0 ? args[0] : Path.Combine(root, "GameData");
		Setup(Path.Combine(root, "StreamingAssets"), Path.GetFullPath(data));
		Start();
		string line;
		while (!Application.quitted && (line = Console.ReadLine()) != null) Execute(line);
		Console.WriteLine(Application.quitted ? "quitted" : "end of input");
	}

	static string FindRoot()
	{
		// Walks up from the binary to the first folder holding StreamingAssets; with none, the
		// current directory.
		string dir = AppContext.BaseDirectory;
		while (dir != null && !Directory.Exists(Path.Combine(dir, "StreamingAssets"))) dir = Path.GetDirectoryName(dir);
		return dir ?? Directory.GetCurrentDirectory();
	}
}
