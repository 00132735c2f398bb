/*
 * Drives the game from text commands instead of the Unity editor and player. Start points the save
 * folder at the given path, registers a builder for each level under its name, hands AddResources
 * to Host.Build and loads the Loading level. Main then passes each input line to Execute and
 * writes back what it returns. The builders (BuildBoyfriend, BuildCategoryIcon and the inline
 * ones) use Make to create named objects, with or without a parent, and wire their components. The
 * screen command walks every root object through Print.
 */
using System;
using System.IO;
using System.Text;
using UnityEngine;

/// <summary>
/// The console host: does the Unity editor's and player's part. It builds the levels and prefabs the
/// scene files would hold (blank art), loads the Loading scene, then runs the commands it reads.
/// </summary>
public static class ConsoleHost
{
	public static void Main(string[] args)
	{
		// The first argument, when given, is the save folder. With no argument the folder defaults
		// to Application.persistentDataPath.
		Start(args.Length > 0 ? args[0] : Application.persistentDataPath);
		string line;
		// Console.ReadLine returns null at end of input, so the loop ends when input is exhausted.
		while ((line = Console.ReadLine()) != null)
		{
			Console.Write(Execute(line));
		}
	}

	public static void Start(string saveFolder)
	{
		// The folder is created before it becomes the data path that DatabaseManager.Open combines
		// with "game.db".
		Directory.CreateDirectory(saveFolder);
		Application.persistentDataPath = saveFolder;
		// Every level builder is registered before Host.Build and LoadLevel run. The Loading
		// builder adds LoadingScene, whose Awake opens the database and loads the game data.
		Host.levels[Scenes.LOADING] = () => Make("LoadingScene", null).AddComponent<LoadingScene>();
		Host.levels[Scenes.BOYFRIEND] = BuildBoyfriend;
		Host.levels["BoyfriendList"] = () => Make("ScrollPanel", null).AddComponent<BoyfriendScrollListManager>();
		// The Closet and Shop levels differ only in which list manager sits on ScrollPanelGroup.
		// BuildCategoryIcon adds the icon under that manager.
		Host.levels["Closet"] = () => BuildCategoryIcon(Make<ClosetScrollListManager>("ScrollPanelGroup", null));
		Host.levels["Shop"] = () => BuildCategoryIcon(Make<ShopScrollListManager>("ScrollPanelGroup", null));
		Host.Build(AddResources);
		Application.LoadLevel(Scenes.LOADING);
	}

	/// <summary>
	/// Runs one command and returns what it prints.
	/// </summary>
	public static string Execute(string command)
	{
		// Repeated spaces collapse, so "tap  Heart  OnClick" splits into three words. A blank line
		// gives no words and falls to the help text.
		string[] words = command.Split(new char[]{' '}, StringSplitOptions.RemoveEmptyEntries);
		switch (words.Length == 0 ? string.Empty : words[0])
		{
		case "visit":
			// List.Find returns null when no boyfriend has the id. A missing location defaults to
			// 1, and only a literal fourth word "sexy" sets isSexy.
			VisitBoyfriend.boyfriend = Boyfriends.boyfriendsList.Find(b => b.boyfriendId == int.Parse(words[1]));
			VisitBoyfriend.location = words.Length > 2 ? int.Parse(words[2]) : 1;
			VisitBoyfriend.isSexy = words.Length > 3 && words[3] == "sexy";
			return string.Empty;
		case "load":
			Application.LoadLevel(words[1]);
			return string.Empty;
		case "tap":
			GameObject target = GameObject.Find(words[1]);
			// GameObject.Find matches only active objects, so a hidden object reports as missing.
			if (target == null)
			{
				return "no active object " + words[1] + "\n";
			}
			target.SendMessage(words[2]);
			return string.Empty;
		case "close":
			PopupManager.ClosePopup();
			return string.Empty;
		case "wait":
			// InvariantCulture makes "0.5" parse the same whatever the machine's locale is.
			Host.Run(float.Parse(words[1], System.Globalization.CultureInfo.InvariantCulture));
			return string.Empty;
		case "screen":
			StringBuilder screen = new StringBuilder();
			// Only root objects are passed in, because Print recurses into children. Each object
			// is therefore printed once, under its root.
			Host.objects.FindAll(g => g.transform.parent == null).ForEach(g => Print(g, screen));
			return screen.ToString();
		default:
			return "commands: visit <boyfriendId> [location] [sexy], load <scene>, tap <object> <method>, close, wait <seconds>, screen\n";
		}
	}

	private static void Print(GameObject g, StringBuilder screen)
	{
		// An inactive object returns before its children, so its whole subtree is left out of the
		// output.
		if (!g.activeSelf)
		{
			return;
		}
		UILabel label = g.GetComponent<UILabel>();
		UISprite sprite = g.GetComponent<UISprite>();
		UITexture texture = g.GetComponent<UITexture>();
		Camera camera = g.GetComponent<Camera>();
		if (label != null)
		{
			screen.AppendLine(g.name + ": \"" + label.text + "\"");
		}
		if (sprite != null)
		{
			screen.AppendLine(g.name + ": sprite " + sprite.spriteName);
		}
		if (texture != null)
		{
			screen.AppendLine(g.name + ": texture " + (texture.mainTexture == null ? "none" : texture.mainTexture.name));
		}
		if (camera != null)
		{
			Matrix4x4 m = camera.projectionMatrix;
			screen.Append(g.name + ": projection");
			// The 16 entries are printed row by row. For example, i = 6 reads m[1, 2]. "0.###"
			// keeps at most three decimals, so 1.23456 prints as 1.235 and 2 prints as 2.
			for (int i = 0; i < 16; i++)
			{
				screen.Append(" " + m[i / 4, i % 4].ToString("0.###", System.Globalization.CultureInfo.InvariantCulture));
			}
			screen.AppendLine();
		}
		for (int i = 0; i < g.transform.childCount; i++)
		{
			Print(g.transform.GetChild(i).gameObject, screen);
		}
	}

	private static GameObject Make(string name, GameObject parent)
	{
		GameObject go = new GameObject(name);
		// A null parent leaves the object at the root, where screen starts its walks.
		go.transform.parent = parent == null ? null : parent.transform;
		return go;
	}

	private static T Make<T>(string name, GameObject parent) where T : Component, new()
	{
		return Make(name, parent).AddComponent<T>();
	}

	/// <summary>
	/// The prefabs and blank art; the model of boyfriend 3, whose content pack is not installed, is left out.
	/// </summary>
	private static void AddResources()
	{
		BoyfriendListItem item = Make<BoyfriendListItem>("BoyfriendListItem", null);
		// The row's background, name and timer are children of the item, and
		// BoyfriendListItem.SetInfo and SetBgType write to them.
		item.background = Make<UISprite>("Background", item.gameObject);
		item.nameLabel = Make<UILabel>("Name", item.gameObject);
		item.timerLabel = Make<UILabel>("Timer", item.gameObject);
		Resources.Add("BoyfriendListItem", item.gameObject);
		// Only boyfriend ids 1 and 2 get a model. Globals.GetBoyfriendMesh hands null for any id
		// without one.
		for (int id = 1; id <= 2; id++)
		{
			Resources.Add("Boyfriends/boyfriend" + id, Make<Animation>("boyfriend" + id, null).gameObject);
		}
		// Locations 1 to 3 each get a background texture named after its path, which is what the
		// texture line of screen prints.
		for (int location = 1; location <= 3; location++)
		{
			Resources.Add("Backgrounds/boyfriendLocation" + location, new Texture2D { name = "boyfriendLocation" + location });
		}
		foreach (string sound in new string[]{"SuperstarStory_CarRomantic", "SuperstarStory_CarHappy", "boyfriend_flirt_complete"})
		{
			Resources.Add("Sounds/" + sound, new AudioClip { name = sound });
		}
	}

	/// <summary>
	/// The Closet and the Shop: the level's list manager on ScrollPanelGroup, and a category icon.
	/// </summary>
	private static void BuildCategoryIcon(MonoBehaviour listManager)
	{
		// The icon is a child of the list manager's object, and it gets a UISprite alongside its
		// category.
		CategoryScrollListItem icon = Make<CategoryScrollListItem>("CategoryIcon", listManager.gameObject);
		icon.gameObject.AddComponent<UISprite>();
		icon.category = new ItemCategory { iconSpriteName = "category_tops" };
	}

	private static void BuildBoyfriend()
	{
		GameObject uiRoot = Make<UIRoot>("UIRoot", null).gameObject;
		uiRoot.AddComponent<AspectRatioAdjustment>();
		Make<Camera>("Camera", null).gameObject.AddComponent<CameraShift>();
		// The two reference points sit at x = 1 and x = -1, for CharacterManager.SetPRSbyReference
		// to copy.
		Make("CharacterReference", null).transform.localPosition = new Vector3(1, 0, 0);
		Make("CharacterReference2", null).transform.localPosition = new Vector3(-1, 0, 0);
		TopMenuManager top = Make<TopMenuManager>("TopMenu", uiRoot);
		top.expLabel = Make<UILabel>("Exp", top.gameObject);
		top.energyLabel = Make<UILabel>("Energy", top.gameObject);
		top.coinsLabel = Make<UILabel>("Coins", top.gameObject);
		top.gemsLabel = Make<UILabel>("Gems", top.gameObject);
		BoyfriendScene scene = Make<BoyfriendScene>("BoyfriendScene", uiRoot);
		scene.uiRootObj = uiRoot;
		scene.background = Make<UITexture>("Background", uiRoot);
		scene.nameTag = Make<UILabel>("NameTag", uiRoot);
		scene.backButton = Make("BackButton", uiRoot);
		scene.flirtTrigger = Make("FlirtTrigger", uiRoot);
		scene.toggler = Make("Toggler", uiRoot);
		// The toggler starts inactive, so screen skips it until something activates it.
		scene.toggler.SetActive(false);
		ButtonGlowAnimator glow = Make<ButtonGlowAnimator>("GlowButton", uiRoot);
		glow.target = glow.gameObject.AddComponent<UISprite>();
		// The glow animator gets four sprite names to set on its own UISprite.
		glow.spriteNames = new string[]{"glow_01", "glow_02", "glow_03", "glow_04"};
		scene.heart = Make("Heart", uiRoot);
		scene.flirtPercentage = Make<UILabel>("FlirtPercentage", scene.heart);
		scene.flirtFilling = Make<UISprite>("FlirtFilling", scene.heart);
		scene.flirtFilling.spriteName = "loveBar_fill";
		scene.heartScaleTweener = Make<ScaleTweener>("FlirtHeart", scene.heart);
		scene.flirtHeart = scene.heartScaleTweener.gameObject.AddComponent<UISprite>();
		scene.flirtMenu = Make("FlirtMenu", uiRoot);
		TweenPosition tween = scene.flirtMenu.AddComponent<TweenPosition>();
		// The flirt menu tweens up from y = -600 to y = -300 over 0.3 seconds. It is placed at the
		// start point so it begins hidden below.
		tween.from = new Vector3(0, -600, 0);
		tween.to = new Vector3(0, -300, 0);
		tween.duration = 0.3f;
		scene.flirtMenu.transform.localPosition = tween.from;
		string[] types = new string[]{"Energy", "Coins", "Gems"};
		// For i = 0 this builds FlirtType1 with icon "flirt_01" and label EnergyCost. The order
		// energy, coins, gems matches Boyfriend.flirtCost.
		for (int i = 0; i < 3; i++)
		{
			GameObject type = Make("FlirtType" + (i + 1), scene.flirtMenu);
			Make<UISprite>("iconBg", type).spriteName = "flirt_iconBg";
			Make<UISprite>("typeIcon", type).spriteName = "flirt_0" + (i + 1);
			scene.flirtCostLabels[i] = Make<UILabel>(types[i] + "Cost", type);
		}
		// All six particle systems are added to the one root Effects object.
		GameObject effects = Make("Effects", null);
		scene.heartParticleSystem = effects.AddComponent<ParticleSystem>();
		scene.heartSubParticleSystem = effects.AddComponent<ParticleSystem>();
		scene.flirtCompleteSystem = effects.AddComponent<ParticleSystem>();
		for (int i = 0; i < 3; i++)
		{
			scene.flirtOngoingSystem[i] = effects.AddComponent<ParticleSystem>();
		}
		scene.newUIAtlas = Make<UIAtlas>("NewUIAtlas", null);
		scene.boyFriendAtlas = Make<UIAtlas>("BoyfriendAtlas", null);
	}
}
