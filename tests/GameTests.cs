/*
 * Plays the game end to end through Scene: each test builds a fresh Scene over empty prefs that no
 * file keeps, drives it with taps and waits, and checks the board, the texts, the prefs and the
 * printed output. Everything printed, sounds as lines starting with ♪ as well as shares, purchases
 * and logged exceptions, goes to one StringWriter per test, which the asserts search. Engine,
 * PlayerPrefs and the console are static, so the tests must run one at a time. Ten of the fourteen
 * test methods start from the LastMove board through Play.
 */
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>
/// Each test plays the scene that example/ builds, from empty prefs, with taps and waits.
/// </summary>
public class GameTests : IDisposable
{
	// A saved board, index i*5+j holding column i, row j: the only move joins the two 5s at the top
	// of column 0, and after it no two neighbours can match, whatever tile drops in.
	static readonly int[] LastMove = { 5, 5, 3, 2, 4, 6, 4, 1, 3, 5, 3, 5, 2, 4, 1, 4, 1, 3, 5, 2, 5, 2, 4, 1, 3 };

	readonly StringWriter output = new();
	readonly Scene scene;

	GameManager GM => scene.GM;

	public GameTests()
	{
		Console.SetOut(output);
		scene = new Scene(null);
	}

	/// <summary>
	/// Engine.Call logs an exception from a game method instead of throwing it, so a test would
	/// pass over it; this check fails any test whose output holds one.
	/// </summary>
	public void Dispose() => Assert.DoesNotContain("Exception", output.ToString());

	/// <summary>Starts a saved board for a player past the tutorial.</summary>
	void Play(int[] board)
	{
		// The tutorial test finds newplayer at 1 once the tutorial is done, so setting it here
		// skips the tutorial; Info is the saved board that Start continues.
		SSWPrefs.SetInt("newplayer", 1);
		PlayerPrefsX.SetIntArray("Info", board);
		scene.Tap("Start");
		scene.Wait(1);
	}

	void LastMoveAndClose(string button = "NextGiftClose")
	{
		// As TapLiftsAGroupAndASecondTapMergesIt shows, the first tap lifts the two 5s and the
		// second merges them; two seconds later the NextGift offer is up, and 0.6 s lets the
		// closed panel slide out.
		scene.Tap(0, 0);
		scene.Tap(0, 0);
		scene.Wait(2);
		scene.Tap(button);
		scene.Wait(0.6f);
	}

	/// <summary>
	/// The same layout as LastMove: n = 7 reads CubeArray[1, 2], column 1, row 2.
	/// </summary>
	int[] Board() => Enumerable.Range(0, 25).Select(n => GM.CubeArray[n / 5, n % 5].type).ToArray();

	[Fact]
	public void StartClosesThePayPanelsAndShowsTheBoard()
	{
		scene.Tap("NewPlayGft");
		// 0.7 s lets the panel slide in left of x = 6.9, where Shown counts it.
		scene.Wait(0.7f);
		Assert.True(scene.Shown(scene.PM.NewPlayerGift));
		scene.Tap("Start");
		Assert.Contains("♪ Click", output.ToString());
		Assert.True(scene.Shown("Main"));
		Assert.False(scene.Shown("Title"));
		scene.Wait(0.6f);
		Assert.False(scene.Shown(scene.PM.NewPlayerGift));
	}

	[Fact]
	public void TutorialStepsThroughToANewBoard()
	{
		scene.Tap("Start");
		scene.Wait(1.1f);
		Assert.True(scene.Shown("Fade"));
		Assert.Equal(new[] { 1, 3, 2, 3, 2, 3, 2, 2, 1, 1, 2, 2, 3, 1, 1, 3, 3, 2, 2, 1, 2, 2, 3, 2, 2 }, Board());
		scene.Tap("Fade");
		Assert.Equal(5, GM.CubeArray.Cast<CubeScript>().Count(cube => cube.IsSelect));
		// Fade is still shown, yet Tap refuses it right after a step, so its collider is off or
		// gone until the next step.
		Assert.False(scene.Tap("Fade"));
		scene.Wait(1);
		scene.Tap("Fade");
		Assert.Equal((2, "15"), (GM.CubeArray[2, 4].type, GM.Score.text));
		scene.Wait(2);
		scene.Tap("Fade");
		scene.Wait(1);
		scene.Tap("Fade");
		Assert.Equal((3, "2"), (GM.CubeArray[2, 3].type, GM.TipsTurnUp.spriteName));
		scene.Wait(1);
		scene.Tap("Fade");
		Assert.Equal((2, 0), (GM.CubeArray[2, 3].type, SSWPrefs.GetInt("Tips_Num")));
		scene.Wait(3);
		scene.Tap("Fade");
		scene.Wait(3.6f);
		Assert.False(scene.Shown("Fade"));
		Assert.Equal((1, "0"), (SSWPrefs.GetInt("newplayer"), GM.Score.text));
		Assert.All(Board(), value => Assert.InRange(value, 1, 3));
	}

	[Fact]
	public void TapLiftsAGroupAndASecondTapMergesIt()
	{
		Play(LastMove);
		// Tile (2, 2), a 2, has no equal neighbour on LastMove (5, 4, 1 and 3), so tapping it
		// selects nothing.
		scene.Tap(2, 2);
		Assert.DoesNotContain(GM.CubeArray.Cast<CubeScript>(), cube => cube.IsSelect);
		scene.Tap(0, 0);
		Assert.True(GM.CubeArray[0, 0].IsSelect && GM.CubeArray[0, 1].IsSelect);
		var merged = GM.CubeArray[0, 0];
		scene.Tap(0, 0);
		Assert.Equal((6, "30"), (merged.type, GM.Score.text));
		Assert.Contains("♪ efx_combine_5", output.ToString());
		Assert.Equal("com1-0", merged.ComAnomated1.clipName);
		// One frame later the merged tile sits in row 1, where its partner was, and within 0.1 s a
		// new tile fills [0, 0].
		scene.Wait(0.02f);
		Assert.Same(merged, GM.CubeArray[0, 1]);
		scene.Wait(0.1f);
		Assert.InRange(GM.CubeArray[0, 0].type, 1, 4);
	}

	[Theory]
	[InlineData(3, 1, 3)]
	[InlineData(7, 1, 5)]
	[InlineData(12, 3, 8)]
	public void NewTilesFollowTheHighestTile(int highest, int min, int max)
	{
		Play(LastMove);
		GM.HighestCube = highest;
		// Two thousand draws make both ends of the range all but certain to come up, so the exact
		// bounds are checked, not just containment.
		var values = Enumerable.Range(0, 2000).Select(_ => GM.CubeArray[0, 0].GetRangeNumber()).ToList();
		Assert.Equal((min, max), (values.Min(), values.Max()));
	}

	[Fact]
	public void HomeSavesTheBoardAndStartContinuesItButWipesADeadOne()
	{
		SSWPrefs.SetString("score", "7");
		Play(LastMove);
		scene.Tap("Home");
		Assert.True(scene.Shown("Title"));
		scene.Tap("Start");
		scene.Wait(1);
		Assert.Equal(LastMove, Board());
		Assert.Equal("7", GM.Score.text);
		scene.Tap(0, 0);
		scene.Tap(0, 0);
		scene.Wait(0.2f);
		scene.Tap("Home");
		// The default of 1 gives this check its meaning: a missing key would read as 25 ones, so
		// 25 zeros show that a cleared board was saved.
		Assert.Equal(new int[25], PlayerPrefsX.GetIntArray("Info", 1, 25));
		Assert.Equal("0", SSWPrefs.GetString("score", ""));
	}

	[Fact]
	public void NoMoveLeftOffersTheNextGiftThenEndsTheGame()
	{
		Play(LastMove);
		scene.Tap(0, 0);
		scene.Tap(0, 0);
		scene.Wait(2);
		Assert.True(scene.Shown("Fade_1") && scene.Shown(scene.PM.NextGift));
		scene.Tap("NextGiftClose");
		scene.Wait(0.6f);
		Assert.True(scene.Shown("Ending"));
		// With empty prefs, 30 is a new best score, hence the best sound.
		Assert.Equal(("30", 30, "Up6"), (scene.EM.Score.text, SSWPrefs.GetInt("BestScore"), scene.EM.BestCube.spriteName));
		Assert.Contains("♪ sfx_best_1", output.ToString());
	}

	[Theory]
	[InlineData("NextGiftClose", 1, false)]
	[InlineData("GiveUp", 0, true)]
	public void ClosingTheOfferWithAShuffleLeftKeepsTheGameAndGivingUpEndsItOnce(string button, int shuffles, bool ends)
	{
		SSWPrefs.SetInt("Rerank_Num", shuffles);
		Play(LastMove);
		LastMoveAndClose(button);
		scene.Wait(0.6f);
		Assert.Equal(ends, scene.Shown("Ending"));
		// Splitting on the sound gives one piece more than it occurs: 2 pieces mean it played
		// once, 1 that it never played.
		Assert.Equal(ends ? 2 : 1, output.ToString().Split("♪ sfx_over_1").Length);
	}

	[Fact]
	public void ReplayStartsANewBoardFromZero()
	{
		Play(LastMove);
		LastMoveAndClose();
		scene.Tap("RePlay");
		Assert.False(scene.Shown("Ending"));
		scene.Wait(0.6f);
		Assert.Equal("0", GM.Score.text);
		Assert.All(Board(), value => Assert.InRange(value, 1, 3));
	}

	[Fact]
	public void MusicTurnsOffAndOnAgain()
	{
		scene.Tap("Start");
		// Music sits under Main, so Find sees it only once Start has shown Main.
		var icon = GameObject.Find("Music").GetComponent<tk2dSprite>();
		scene.Tap("Music");
		Assert.Equal((true, "MusicOff"), (scene.AM.Music.mute, icon.spriteName));
		scene.Tap("Music");
		Assert.Equal((false, "MusicOn"), (scene.AM.Music.mute, icon.spriteName));
	}

	[Fact]
	public void ShuffleSpendsAChargeThenDiamondsThenOpensTheStore()
	{
		SSWPrefs.SetInt("Rerank_Num", 1);
		SSWPrefs.SetInt("Diamonds", 10);
		Play(LastMove);
		scene.Tap("ReRank");
		Assert.Equal((0, 10), (SSWPrefs.GetInt("Rerank_Num"), SSWPrefs.GetInt("Diamonds")));
		// A shuffle keeps the same tiles, so the sorted values match, and each tile's i and j must
		// then match its new cell.
		Assert.Equal(LastMove.Order(), Board().Order());
		for (int n = 0; n < 25; n++)
			Assert.Equal((n / 5, n % 5), (GM.CubeArray[n / 5, n % 5].i, GM.CubeArray[n / 5, n % 5].j));
		scene.Tap("ReRank");
		Assert.Equal(0, SSWPrefs.GetInt("Diamonds"));
		scene.Tap("ReRank");
		scene.Wait(0.7f);
		Assert.True(scene.Shown(scene.PM.Store));
	}

	[Fact]
	public void WandLowersATileAndDestroysOneAtZero()
	{
		Play(LastMove);
		scene.Tap("Tips");
		scene.Wait(0.7f);
		Assert.True(!GM.IsTips && scene.Shown(scene.PM.Store));
		SSWPrefs.SetInt("Tips_Num", 2);
		scene.Tap("Tips");
		// Tile (2, 2) holds 2 in LastMove, index 12, so the wand offers 1 and 0; closing the box
		// then spends no charge.
		scene.Tap(2, 2);
		Assert.Equal(("1", "0"), (GM.TipsTurnUp.spriteName, GM.TipsTurnDown.spriteName));
		scene.Tap("TipsClose");
		Assert.False(GM.IsTips || scene.Shown("TipsBox"));
		scene.Tap("Tips");
		scene.Tap(2, 2);
		scene.Tap("TipsTurnUp");
		var lowered = GM.CubeArray[2, 2];
		Assert.Equal((1, 1), (lowered.type, SSWPrefs.GetInt("Tips_Num")));
		scene.Tap("Tips");
		scene.Tap(2, 2);
		scene.Tap("TipsTurnDown");
		scene.Wait(0.1f);
		// Lowering a 1 to 0 destroys the tile, which then equals null; 0.1 s later every cell
		// holds a tile again.
		Assert.True(lowered == null);
		Assert.DoesNotContain(GM.CubeArray.Cast<CubeScript>(), cube => cube == null);
		Assert.Equal(0, SSWPrefs.GetInt("Tips_Num"));
	}

	[Fact]
	public void GiftPanelsSlideInAndOutAndUnpaidPurchasesGrantNothing()
	{
		scene.Tap("NewPlayGft");
		scene.Wait(0.7f);
		scene.Tap("GetNewPlayerGift");
		scene.Wait(0.6f);
		Assert.False(scene.Shown(scene.PM.NewPlayerGift));
		// Nothing is bought for this gift, yet it grants 20 diamonds, two wands and two shuffles.
		Assert.Equal((20, 2, 2), (SSWPrefs.GetInt("Diamonds"), SSWPrefs.GetInt("Tips_Num"), SSWPrefs.GetInt("Rerank_Num")));
		Play(LastMove);
		scene.Tap("Gifts");
		scene.Wait(0.7f);
		Assert.True(scene.Shown(scene.PM.FirstGift));
		scene.Tap("BuyFirstGift");
		Assert.Contains("purchase PAYCODE_PLACEHOLDER_01: unpaid", output.ToString());
		scene.Tap("FirstGiftClose");
		scene.Wait(0.6f);
		Assert.False(scene.Shown(scene.PM.FirstGift));
		Assert.Equal(("20", true), (GM.Diamonds.text, scene.Shown("Gifts")));
		// The purchase is never answered, so the first gift's grant is called directly: 300
		// diamonds on top of 20, and the Gifts button is hidden.
		scene.PM.GetGifts_First();
		Assert.Equal(("320", false), (GM.Diamonds.text, scene.Shown("Gifts")));
	}

	[Fact]
	public void ShareTellsTheBestTileOfTheGameJustEnded()
	{
		Play(LastMove);
		LastMoveAndClose();
		// Raising every tile by one turns the two 5s at the top of column 0 into 6s, so the
		// replayed game merges them into a 7, above the first game's 6.
		PlayerPrefsX.SetIntArray("Info", LastMove.Select(value => value + 1).ToArray());
		scene.Tap("RePlay");
		scene.Wait(1);
		LastMoveAndClose();
		scene.Tap("Share");
		Assert.Contains("share: 我合到了7,", output.ToString());
	}

	[Fact]
	public void ParticlesTakeAColourWhenTheyStart()
	{
		// One frame runs every behaviour's Start, and the colour is there after it.
		scene.Wait(0.02f);
		Assert.InRange(GameObject.Find("Particles").GetComponent<ParticleSystem>().startColor.a, 100, 199);
	}
}
