// The host's part, in Unity's place: builds the scene of ../shared/design.md with the game's own
// classes and links, runs the engine stand-in's player loop, taps objects and prints the screen.
using System.Text;
using UnityEngine;

/// <summary>
/// Builds every object of the game with its links, then drives it: Tap presses in a new frame, Wait
/// runs frames and Screen prints the state.
/// </summary>
public class Scene
{
	public SenceManager SM;
	public AudioManager AM;
	public PayManager PM;
	public GameManager GM;
	public EndingManager EM;

	public Scene(string prefsFile)
	{
		// Reset comes first: it empties Engine's object list and leaves the engine unloaded, so
		// the AddComponent calls below run no Awake or OnEnable until Engine.Load at the end, once
		// every link is set. A null prefs file, as the tests pass, starts with no prefs and writes
		// none.
		Engine.Reset(prefsFile);
		SM = Make("SenceManager").AddComponent<SenceManager>();
		AM = Make("AudioManager").AddComponent<AudioManager>();
		AM.Music = AM.gameObject.AddComponent<AudioSource>();
		AM.Music.clip = new AudioClip { name = "music" };
		AM.Sound = AM.gameObject.AddComponent<AudioSource>();
		// AudioManager.Play finds sounds by name in this list, so a name missing here plays
		// nothing; Range(1, 11) adds efx_combine_1 to efx_combine_11, 15 clips in all.
		AM.Clips = new[] { "Click", "sfx_win_1", "sfx_over_1", "sfx_best_1" }
			.Concat(Enumerable.Range(1, 11).Select(n => "efx_combine_" + n))
			.Select(n => new AudioClip { name = n }).ToArray();
		var particles = Make("Particles");
		particles.AddComponent<ParticleSystem>();
		particles.AddComponent<ParticleScript>();

		// Each pay button below sends its message to this object, so the message must name a
		// parameterless method of PayManager; where none exists, Engine.Call does nothing.
		var pay = Make("PayManager");
		PM = pay.AddComponent<PayManager>();
		PM.Diamonds = Text("Diamonds", pay);
		PM.Store = Make("Store", pay);
		for (int n = 1; n <= 4; n++) Button("Buy_" + n, PM.Store, pay, "Buy_" + n);
		Button("StoreClose", PM.Store, pay, "ClosePayPlane");
		PM.NewPlayerGift = Make("NewPlayerGift", pay);
		Button("GetNewPlayerGift", PM.NewPlayerGift, pay, "BuyGifts_NewPlayer");
		Button("NewPlayerGiftClose", PM.NewPlayerGift, pay, "ClosePayPlane");
		PM.FirstGift = Make("FirstGift", pay);
		Button("BuyFirstGift", PM.FirstGift, pay, "BuyGifts_First");
		Button("FirstGiftClose", PM.FirstGift, pay, "ClosePayPlane");
		PM.NextGift = Make("NextGift", pay);
		Button("BuyNextGift", PM.NextGift, pay, "BuyGifts_Next");
		Button("GiveUp", PM.NextGift, pay, "ClosePayOver");
		Button("NextGiftClose", PM.NextGift, pay, "ClosePayPlane");

		var title = Make("Title");
		var start = Button<GameStartButten>("Start", title);
		start.SM = SM;
		start.AM = AM;
		start.NewPlayGft = Button("NewPlayGft", title, pay, "ShowNewPlayerGifts").gameObject;

		// Main starts inactive, so Engine.Load skips it and GameManager's Awake and OnEnable first
		// run when Start shows Main.
		var main = Make("Main", null, false);
		GM = main.AddComponent<GameManager>();
		PM.GM = GM;
		GM.SM = SM;
		GM.AM = AM;
		GM.PM = PM;
		GM.Score = Text("Score", main);
		GM.Diamonds = Text("Diamonds", main);
		GM.Tips_Num = Text("Tips_Num", main);
		GM.Rerank_Num = Text("Rerank_Num", main);
		GM.Tips_Num_Next = Text("Tips_Num_Next", PM.NextGift);
		GM.Rerank_Num_Next = Text("Rerank_Num_Next", PM.NextGift);
		GM.Text = Sprite("Text", main);
		GM.Arrow = Sprite("Arrow", main);
		var home = Button<HomeScript>("Home", main);
		home.SM = SM;
		home.AM = AM;
		Button<MusicScript>("Music", main).AM = AM;
		GM.reRank = Button("ReRank", main, main, "ReRank");
		GM.tips = Button("Tips", main, main, "TipsShow");
		GM.Gifts = Button("Gifts", main, pay, "ShowFirstGifts");
		GM.TipsBox = Make("TipsBox", main);
		GM.TipsTurnUp = Button("TipsTurnUp", GM.TipsBox, main, "Tips_TurnUp");
		GM.TipsTurnDown = Button("TipsTurnDown", GM.TipsBox, main, "Tips_TurnDown");
		Button("TipsClose", GM.TipsBox, main, "TipsClose");
		// Fade needs the collider for Tap to reach HelpManager; while the collider is off, Tap
		// refuses Fade, which the tutorial test checks between steps.
		GM.Fade = Make("Fade", main, false);
		GM.Fade.AddComponent<Renderer>();
		GM.Fade.AddComponent<Collider>();
		GM.Fade.AddComponent<HelpManager>().GM = GM;
		GM.Fade_1 = Make("Fade_1", main, false);

		// The tile is built like any object, then made a prefab: Engine.Prefab drops it and its
		// children from the scene before Engine.Load, so Find, Load and the frame loop never see
		// it, and each Instantiate clone gets its own Shadow and animator links through Relink.
		var cube = Make("Cube");
		cube.AddComponent<tk2dSprite>();
		cube.AddComponent<Collider>();
		var cubescript = cube.AddComponent<CubeScript>();
		cubescript.Shadow = Sprite("Shadow", cube);
		for (int n = 1; n <= 9; n++)
		{
			var effect = Sprite("ComAnomated" + n, cube).gameObject;
			// GetField finds public fields only, so CubeScript needs a public ComAnomated field
			// for each n from 1 to 9; a missing one makes GetField return null and this line
			// throw.
			typeof(CubeScript).GetField("ComAnomated" + n).SetValue(cubescript, effect.AddComponent<tk2dSpriteAnimator>());
		}
		GM.Cube = Engine.Prefab(cube);

		var ending = Make("Ending", null, false);
		EM = ending.AddComponent<EndingManager>();
		EM.SM = SM;
		EM.AM = AM;
		EM.Score = Text("Score", ending);
		EM.BestScore = Text("BestScore", ending);
		EM.BestCube = Sprite("BestCube", ending);
		EM.BG = Sprite("BG", ending);
		EM.Ending = Sprite("Banner", ending);
		EM.BestCubeBG = Sprite("BestCubeBG", ending);
		var replay = Button<GameStartScript>("RePlay", ending);
		replay.SM = SM;
		replay.HelpTable = Sprite("HelpTable", ending);
		EM.RePlayButten = replay.GetComponent<tk2dSprite>();
		var share = Button<EndShareScript>("Share", ending);
		share.GM = GM;
		EM.ShareButten = share.GetComponent<tk2dSprite>();

		SM.Title = title;
		SM.Main = main;
		SM.Ending = ending;
		// Active root objects and their active children get Awake and OnEnable now; each Start
		// waits for the first frame, so AudioManager starts the music on the first Tap or Wait.
		Engine.Load();
	}

	static GameObject Make(string name, GameObject parent = null, bool active = true)
	{
		var go = new GameObject(name);
		if (parent != null) go.transform.parent = parent.transform;
		go.SetActive(active);
		return go;
	}

	/// <summary>
	/// Names repeat under different parents, as Score under Main and Ending; Find, Shown and Tap by
	/// name take the first active one in creation order.
	/// </summary>
	static tk2dTextMesh Text(string name, GameObject parent) => Make(name, parent).AddComponent<tk2dTextMesh>();

	static tk2dSprite Sprite(string name, GameObject parent) => Make(name, parent).AddComponent<tk2dSprite>();

	/// <summary>A button with a script of its own.</summary>
	static T Button<T>(string name, GameObject parent) where T : Component, new()
	{
		var button = Sprite(name, parent).gameObject;
		button.AddComponent<Collider>();
		return button.AddComponent<T>();
	}

	/// <summary>A 2D Toolkit UI button: a tap sends one message to its target.</summary>
	static tk2dSprite Button(string name, GameObject parent, GameObject target, string message)
	{
		var button = Button<UIButton>(name, parent);
		button.Target = target;
		button.Message = message;
		return button.GetComponent<tk2dSprite>();
	}

	class UIButton : MonoBehaviour
	{
		public GameObject Target;
		public string Message;

		void OnMouseDown() => Target.SendMessage(Message);
	}

	/// <summary>Taps an object active in the hierarchy with an enabled collider, in the next frame.</summary>
	public bool Tap(string name) => Tap(GameObject.Find(name));

	/// <summary>Taps the tile in column i, row j.</summary>
	public bool Tap(int i, int j) => GM.gameObject.activeInHierarchy && GM.CubeArray[i, j] != null && Tap(GM.CubeArray[i, j].gameObject);

	bool Tap(GameObject go)
	{
		if (go == null || go.GetComponent<Collider>() == null || !go.GetComponent<Collider>().enabled) return false;
		// The press and release reach every behaviour of the object inside one new frame, after
		// FixedUpdate and before Update, so each tap also advances game time by 0.02 s; true means
		// only that the tap was delivered.
		Engine.Frame(() => { go.SendMessage("OnMouseDown"); go.SendMessage("OnMouseUp"); });
		return true;
	}

	/// <summary>
	/// Seconds are rounded to whole 0.02 s frames: Wait(0.6f) runs 30 frames, Wait(0.02f) one.
	/// </summary>
	public void Wait(float seconds) => Engine.Play(seconds);

	public bool Shown(string name) => GameObject.Find(name) != null;

	/// <summary>A pay panel is on screen once it is left of its closed place at x = 7.</summary>
	public bool Shown(GameObject panel) => panel.transform.position.x < 6.9f;

	public string Screen()
	{
		var shown = new[] { "Title", "Main", "Ending", "Fade", "Fade_1", "TipsBox" }.Where(Shown)
			.Concat(new[] { PM.Store, PM.NewPlayerGift, PM.FirstGift, PM.NextGift }.Where(Shown).Select(p => p.name));
		var screen = new StringBuilder($"shown: {string.Join(", ", shown)}\n");
		screen.Append($"diamonds {SSWPrefs.GetInt("Diamonds")}, wand {SSWPrefs.GetInt("Tips_Num")}, shuffle {SSWPrefs.GetInt("Rerank_Num")}\n");
		if (Shown("Ending"))
			screen.Append($"ending: score {EM.Score.text}, best {EM.BestScore.text}, best tile {EM.BestCube.spriteName}\n");
		if (Shown("TipsBox"))
			screen.Append($"wand: {GM.TipsTurnUp.spriteName} or {GM.TipsTurnDown.spriteName}\n");
		if (!Shown("Main")) return screen.ToString();
		screen.Append($"text {GM.Text.spriteName}, score {GM.Score.text}\n");
		// Rows j run down the output and columns i across, so each printed line is one row.
		for (int j = 0; j < 5; j++)
		{
			for (int i = 0; i < 5; i++)
			{
				var cube = GM.CubeArray[i, j];
				// A one-digit type takes four characters: "   ." for an empty or destroyed cell,
				// since Object == treats destroyed as null, "  ^5" for a selected 5, "   5"
				// otherwise; types of 10 or more widen their cell by one.
				screen.Append(cube == null ? "   ." : (cube.IsSelect ? "  ^" : "   ") + cube.type);
			}
			screen.Append('\n');
		}
		return screen.ToString();
	}
}
