/*
 * Plays the game's jobs end to end through Host.Start and Host.Do, and asserts on the printed
 * screen text, on PlayerPrefs and on script fields read straight from Engine.Objects. Engine,
 * Input, Application and Advertisement keep static state from one test to the next, so the
 * constructor gives each test a fresh saved-values file, clears the quit flag and drops any ad
 * left showing. Score and Lose put the Ball directly on a gold or white stick, so the next frame's
 * overlap check sends OnTriggerEnter2D without any steering. Buttons are pressed by their 1-based
 * drawing number, which the screen prints as [N].
 */
using System;
using System.IO;
using System.Linq;
using UnityEngine;
using UnityEngine.Advertisements;
using Xunit;

// The engine stand-in's state is global: one test at a time.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>
/// The jobs of ../shared/JOBS.md, played through the host's scenes and commands, each test with its
/// own saved values.
/// </summary>
public class JobTests
{
	public JobTests()
	{
		// GetTempFileName creates an empty file, so PlayerPrefs sees a new path, reloads and
		// starts with no keys.
		Environment.SetEnvironmentVariable("PLAYERPREFS", Path.GetTempFileName());
		Application.hasQuit = false;
		// With no ad showing this does nothing; with one left from an earlier test, that test's
		// callback runs with Failed.
		Advertisement.Close(ShowResult.Failed);
	}

	/// <summary>
	/// Only the last command's screen is returned, and null when no command is given.
	/// </summary>
	static string Do(params string[] commands)
	{
		string screen = null;
		foreach (string command in commands) {
			screen = Host.Do(command);
		}
		return screen;
	}

	static T Find<T>()
	{
		// Destroyed objects are removed at the end of each frame, so this gives null once the Ball
		// has popped.
		return Engine.Objects.Select(o => o.GetComponent<T>()).FirstOrDefault(c => c != null);
	}

	static GameObject Tagged(string tag)
	{
		return GameObject.FindGameObjectWithTag(tag);
	}

	/// <summary>Moves the bubble onto the gold stick for one frame, then back to the centre while a new one is picked.</summary>
	static string Score()
	{
		Find<Ball>().transform.position = Tagged("gold").transform.position;
		// "wait 0" runs only Do's trailing frame, so the returned screen is the one from the
		// scoring frame itself.
		string screen = Do("wait 0");
		Find<Ball>().transform.position = Vector3.zero;
		Do("wait 0");
		return screen;
	}

	/// <summary>Moves the bubble onto a white stick and shows the end screen.</summary>
	static string Lose()
	{
		Find<Ball>().transform.position = Tagged("Stick").transform.position;
		// 0.1 seconds is round(6) = 6 frames, plus the trailing one, so 7 frames in all.
		return Do("wait 0.1");
	}

	[Fact]
	public void TapAboveTheButtonRowStartsARound()
	{
		Host.Start(0);
		// The stub screen is 720x1280 pixels. A tap at height 200 leaves the menu as it is, while
		// one at height 300 loads the level.
		Assert.StartsWith("== MenuScene ==", Do("tap 360 200"));
		Assert.StartsWith("== levelScene ==", Do("tap 360 300"));
	}

	[Fact]
	public void MenuShowsTheBestScoreAsThreeDigits()
	{
		PlayerPrefs.SetInt("BestScore", 7);
		// Start returns the screen after the menu's first frame, so the label is already drawn.
		Assert.Contains("label: Best:007", Host.Start(0));
	}

	[Fact]
	public void SoundButtonSilencesClicksPopsAndGold()
	{
		Host.Start(0);
		// The screen after the press already shows the toggled texture, and the choice is saved as
		// 1.
		Assert.Contains("[3] button: audioOff", Do("press 3"));
		Assert.Equal(1, PlayerPrefs.GetInt("audio"));
		// Collects the screens of a whole round: rate on the menu, start, score, lose, rate on the
		// end screen, go home. None of them may list a sound.
		string heard = Do("press 1") + Do("tap 360 640") + Score() + Lose() + Do("press 1") + Do("press 4");
		Assert.DoesNotContain("sound:", heard);
		Assert.Contains("[3] button: audioOn", Do("press 3"));
		Assert.Equal(0, PlayerPrefs.GetInt("audio"));
	}

	[Fact]
	public void RateButtonsGoToTheMarket()
	{
		Host.Start(0);
		Assert.Contains("activity: goToMarket()", Do("press 1"));
		Do("tap 360 640");
		Lose();
		Assert.Contains("activity: goToMarket()", Do("press 1"));
	}

	[Fact]
	public void ShareButtonsCountAndHandOnTheirText()
	{
		Host.Start(0);
		// The menu's share button and the end screen's share button both count into ShareTimes,
		// which is why it reaches 2.
		Assert.Contains("activity: OnPress(CN: http://www.appchina.com/", Do("press 2"));
		Do("tap 360 640");
		Lose();
		Assert.Contains("activity: OnPress(Download at: CN: http://www.coolapk.com/", Do("press 2"));
		Assert.Equal(2, PlayerPrefs.GetInt("ShareTimes"));
	}

	[Fact]
	public void FinishedVideoPaysTheOwedVideoAndOffersTheContinueAgain()
	{
		Host.Start(0);
		Do("tap 360 640");
		Lose();
		// Button 5 on the end screen is the continue. It leaves a video owed in WatchAD, and the
		// next loss hides that button.
		Do("press 5");
		Assert.Equal(1, PlayerPrefs.GetInt("WatchAD"));
		Assert.DoesNotContain("[5] button", Lose());
		// The first press 4 leaves the end screen for the menu, whose button 4 reads video_need
		// while a video is owed. The second press shows the rewarded ad.
		Assert.Contains("[4] button: video_need", Do("press 4"));
		Assert.Contains("ad: rewardedVideo is showing", Do("press 4"));
		// While the ad is showing, the tap that would start a round leaves the menu as it is.
		Assert.StartsWith("== MenuScene ==", Do("tap 360 640"));
		// Closing with finished clears the owed video, counts one watch and switches the button
		// texture back.
		Assert.Contains("[4] button: videoTexture", Do("ad finished"));
		Assert.Equal(0, PlayerPrefs.GetInt("WatchAD"));
		Assert.Equal(1, PlayerPrefs.GetInt("WatchTimes"));
		Do("tap 360 640");
		Assert.Contains("[5] button: Continue IMMEDIATELY!", Lose());
	}

	[Theory]
	[InlineData("ad skipped")]
	[InlineData("ad failed")]
	public void SkippedOrFailedVideoCountsNothing(string close)
	{
		PlayerPrefs.SetInt("WatchAD", 1);
		Host.Start(0);
		Do("tap 360 640");
		Lose();
		// Go home, then show the ad, as in the finished test above.
		Do("press 4", "press 4");
		Assert.Contains("[4] button: video_need", Do(close));
		Assert.Equal(1, PlayerPrefs.GetInt("WatchAD"));
		Assert.Equal(0, PlayerPrefs.GetInt("WatchTimes"));
		// Once the ad is closed, the same tap starts a round again.
		Assert.StartsWith("== levelScene ==", Do("tap 360 640"));
	}

	[Fact]
	public void SkinButtonsOpenTheShop()
	{
		Host.Start(0);
		// The menu opens the shop with button 5 and the end screen with button 3, so the menu has
		// to be rebuilt in between.
		Assert.StartsWith("== SkinShopScene ==", Do("press 5"));
		Host.Start(0);
		Do("tap 360 640");
		Lose();
		Assert.StartsWith("== SkinShopScene ==", Do("press 3"));
	}

	[Fact]
	public void LanguageChoosesTheShopAndContinueTexts()
	{
		Host.Start(1);
		Assert.Equal(1, PlayerPrefs.GetInt("Language"));
		Assert.Contains("分享给朋友10次", Do("press 5"));
		// Button 1 in the shop goes back to the menu, as ShopGoesBackAndScrollsByTouch checks.
		Do("press 1", "tap 360 640");
		Assert.Contains("立刻重生", Lose());
		Host.Start(0);
		Assert.Contains("Share to your 10 friends", Do("press 5"));
		Do("press 1", "tap 360 640");
		Assert.Contains("Continue IMMEDIATELY!", Lose());
	}

	[Theory]
	[InlineData("Escape")]
	[InlineData("Home")]
	public void BackOrHomeQuitsFromTheMenu(string key)
	{
		Host.Start(0);
		Assert.Contains("the game has quit", Do("key " + key));
		Assert.True(Application.hasQuit);
	}

	[Fact]
	public void HoldingShrinksTheBubbleAndLettingGoGrowsItInTheChosenSkin()
	{
		PlayerPrefs.SetInt("skin", 2);
		Host.Start(0);
		Do("tap 360 640", "hold 1");
		Ball ball = Find<Ball>();
		// hold 1 keeps the mouse down for 60 frames, counting Do's trailing frame.
		Assert.InRange(ball.transform.localScale.x, 0.39f, 0.3999f);
		Assert.Equal("redB", ball.GetComponent<SpriteRenderer>().sprite.name);
		// Moved far from every stick, so no trigger fires during the 241 frames of wait 4.
		ball.transform.position = new Vector3(100, 100);
		Do("wait 4");
		Assert.Equal(2, ball.transform.localScale.x);
	}

	[Fact]
	public void SticksSlideInStaggeredAndBackOutEachSecond()
	{
		Host.Start(0);
		Do("tap 360 640");
		// Keeps the ball clear of the sticks so that only their motion is measured.
		Find<Ball>().transform.position = new Vector3(100, 100);
		Transform up = Find<MoveUp>().transform, right = Find<MoveRight>().transform;
		Transform down = Find<MoveDown>().transform, left = Find<MoveLeft>().transform;
		// 0.25 seconds is 15 frames plus the trailing one. Only Up has started moving by then.
		Do("wait 0.25");
		Assert.True(up.position.y < 2.5f);
		Assert.Equal(new[] { 2.5f, -2.5f, -2.5f }, new[] { right.position.x, down.position.y, left.position.x });
		Do("wait 0.7");
		// About 0.95 seconds in, Up rests at its own nei and Right is on its way, while Left still
		// waits.
		Assert.Equal(Find<MoveUp>().nei, up.position.y, 0.05f);
		Assert.InRange(Find<MoveUp>().nei, 1, 1.35f);
		Assert.True(right.position.x < 2.5f);
		Assert.Equal(-2.5f, left.position.x);
		Do("wait 1");
		Assert.Equal(2.5f, up.position.y, 0.05f);
		Assert.True(left.position.x > -2.5f && down.position.y > -2.5f);
	}

	[Fact]
	public void ReachWidensEveryTenPointsAndStopsAtSixty()
	{
		Host.Start(0);
		Do("tap 360 640");
		goldOne round = Find<goldOne>();
		// currScore is set directly, and one frame lets all four sticks pick up the new reach. 35
		// gives 0.15, and both 60 and 99 give the cap of 0.3.
		foreach ((int score, float nanDu) in new[] { (35, 0.15f), (60, 0.3f), (99, 0.3f) }) {
			round.currScore = score;
			Do("wait 0");
			float[] all = { Find<MoveUp>().nanDu, Find<MoveDown>().nanDu, Find<MoveLeft>().nanDu, Find<MoveRight>().nanDu };
			Assert.All(all, n => Assert.Equal(nanDu, n, 0.0001f));
		}
	}

	[Fact]
	public void GoldStickScoresTurnsWhiteAndANewOneIsPicked()
	{
		Host.Start(0);
		Do("tap 360 640");
		GameObject gold = Tagged("gold");
		// Exactly one stick is tagged gold and coloured yellow at the start of a round.
		Assert.Equal(Color.yellow, gold.GetComponent<Renderer>().materials[0].color);
		Find<Ball>().transform.position = gold.transform.position;
		string screen = Do("wait 0");
		// The very frame of the overlap retags the hit stick Stick and turns it white.
		Assert.Equal("Stick", gold.tag);
		Assert.Equal(Color.white, gold.GetComponent<Renderer>().materials[0].color);
		Find<Ball>().transform.position = Vector3.zero;
		Do("wait 0");
		Assert.Contains("label: 001", screen);
		Assert.Contains("sound: goldColl", screen);
		// After the ball moves away and one more frame runs, exactly one stick is gold again.
		Assert.Single(GameObject.FindGameObjectsWithTag("gold"));
		Assert.Equal(Color.yellow, Tagged("gold").GetComponent<Renderer>().materials[0].color);
	}

	[Fact]
	public void WhiteStickPopsTheBubbleAndShowsTheEndScreen()
	{
		Host.Start(0);
		Do("tap 360 640");
		Score();
		string screen = Lose();
		Assert.Contains("sound: popAudio", screen);
		// The ball is gone, and no rendered object is listed at all, so the sticks have gone too.
		Assert.Null(Find<Ball>());
		Assert.DoesNotContain(" at (", screen);
		Assert.Contains("label: New Record!!!", screen);
		Assert.Equal(1, PlayerPrefs.GetInt("BestScore"));
		Assert.Contains("[4] button: goHomeTexture", screen);
		Assert.StartsWith("== MenuScene ==", Do("press 4"));
	}

	[Theory]
	[InlineData(0, "Come Again!", 5)]
	[InlineData(3, "Good Job!", 5)]
	[InlineData(5, "Good Job!", 5)]
	[InlineData(6, "New Record!!!", 6)]
	public void EndScreenRatesTheScoreAgainstTheBest(int score, string rating, int best)
	{
		// With a best of 5: a score of 0 rates Come Again, 3 and 5 rate Good Job, and only 6 rates
		// New Record and replaces the best.
		PlayerPrefs.SetInt("BestScore", 5);
		Host.Start(0);
		Do("tap 360 640");
		Find<goldOne>().currScore = score;
		Assert.Contains("label: " + rating, Lose());
		Assert.Equal(best, PlayerPrefs.GetInt("BestScore"));
	}

	[Fact]
	public void ContinueBringsBackTheSticksAndANewBallKeepingTheScore()
	{
		Host.Start(0);
		Do("tap 360 640");
		Score();
		Lose();
		// The continue leaves a video owed, keeps the score of 1 and brings back a ball at the
		// origin and all four sticks.
		string screen = Do("press 5", "wait 0.1");
		Assert.Equal(1, PlayerPrefs.GetInt("WatchAD"));
		Assert.Contains("label: 001", screen);
		Assert.Contains("Ball at (0.00, 0.00)", screen);
		Assert.All(new[] { "Up", "Down", "Left", "Right" }, s => Assert.Contains(s + " at (", screen));
		Assert.DoesNotContain("New Record", screen);
	}

	[Fact]
	public void SkinsShowTheirProgressAndOnlyUnlockedOnesSave()
	{
		PlayerPrefs.SetInt("ShareTimes", 3);
		PlayerPrefs.SetInt("BestScore", 12);
		PlayerPrefs.SetInt("skin", 4);
		Host.Start(0);
		string screen = Do("press 5");
		// Show turns each newline into " | ", so the expected label is converted the same way.
		Assert.Contains("[2] button: blueL 3 /10\nShare to your 10 friends\nto unlock".Replace("\n", " | "), screen);
		Assert.Contains("[3] button: redL 12/25", screen);
		// Button 2 is still locked with 3 shares, so the saved skin stays 4. Button 7 then picks
		// skin 0.
		Do("press 2");
		Assert.Equal(4, PlayerPrefs.GetInt("skin"));
		Do("press 7");
		Assert.Equal(0, PlayerPrefs.GetInt("skin"));
	}

	[Theory]
	[InlineData("ShareTimes", 9, 2, -1)]
	[InlineData("ShareTimes", 10, 2, 1)]
	[InlineData("BestScore", 25, 3, -1)]
	[InlineData("BestScore", 26, 3, 2)]
	[InlineData("BestScore", 50, 4, -1)]
	[InlineData("BestScore", 51, 4, 3)]
	[InlineData("BestScore", 100, 5, -1)]
	[InlineData("BestScore", 101, 5, 4)]
	[InlineData("WatchTimes", 19, 6, -1)]
	[InlineData("WatchTimes", 20, 6, 5)]
	public void SkinsUnlockAtTheirThresholds(string key, int value, int button, int skin)
	{
		PlayerPrefs.SetInt(key, value);
		// -1 marks "unchanged", so a locked button leaves it. Each threshold is tested one below
		// and at its unlock value.
		PlayerPrefs.SetInt("skin", -1);
		Host.Start(0);
		Do("press 5", "press " + button);
		Assert.Equal(skin, PlayerPrefs.GetInt("skin"));
	}

	[Fact]
	public void ShopGoesBackAndScrollsByTouch()
	{
		Host.Start(0);
		Do("press 5");
		// drag 120 gives the next frame one Moved touch with a vertical delta of 120, which the
		// shop's scroll position takes up.
		Assert.Contains("scroll: 120", Do("drag 120"));
		Assert.StartsWith("== MenuScene ==", Do("key Escape"));
		Do("press 5");
		Assert.StartsWith("== MenuScene ==", Do("press 1"));
	}
}
