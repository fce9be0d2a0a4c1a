/*
 * Plays scene 0 in-process through Host commands and MainScript button clicks, then checks what
 * the screen objects show, what PlayerPrefs hold and what Engine logged. Engine, PlayerPrefs and
 * Scene0 keep process-wide static state, so tests run one at a time and the constructor resets
 * that state before each test. Most tests set the score or banana count straight on the MainScript
 * and then play one crossing, so that a threshold is reached without playing every turn. Aim turns
 * a target point into a hold length, and Die aims short of the next tree and waits for the fall.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

// Each test plays scene 0 the way `dotnet run --project play` does: Host commands, frames and button clicks.
public class GameTests
{
    public GameTests()
    {
        PlayerPrefs.DeleteAll();
        // Each private static field of MainScript gets a new instance of its own type (0 for an
        // int), so no static state from the previous test carries over.
        foreach (FieldInfo f in typeof(MainScript).GetFields(BindingFlags.Static | BindingFlags.NonPublic))
        {
            f.SetValue(null, Activator.CreateInstance(f.FieldType));
        }
        SelectScreen.isSelected = false;
        // Game over leaves timeScale at 0, as FallEndsInGameOverWithBestsNeverLowered checks, and
        // Engine.Frame skips fixed steps while it is 0.
        Time.timeScale = 1;
        Engine.Log.Clear();
    }

    static MainScript G => Scene0.Main;
    /// <summary>
    /// Accepted commands answer with the screen line, which starts with [, so a rejected command
    /// fails the test here.
    /// </summary>
    static void Run(string command) => Assert.StartsWith("[", Host.Run(command));
    static string Anim() => G.monkeys.transform.GetChild(0).GetComponent<Animator>().state;
    static List<GameObject> Trees() => (List<GameObject>)Host.Field("treeList");

    static GameObject Banana(int i)
    {
        // Each entry of the private bananaL list is read through its public banana field, by
        // reflection.
        object dto = ((IList)Host.Field("bananaL"))[i];
        return (GameObject)dto.GetType().GetField("banana").GetValue(dto);
    }

    static float PoleLength() => 8 * G.poleSprite.transform.localScale.y;
    static GoogleMobileAdBanner Banner() => (GoogleMobileAdBanner)Host.Field("bannerView");

    /// <summary>
    /// Twenty frames after SceneChange let the camera finish panning to the first tree; before
    /// that, a hold grows no pole.
    /// </summary>
    static void Play()
    {
        Run("click SceneChange");
        Run("wait 20");
    }

    // Holds so that the pole's tip falls at the next tree's x + offset + halves of its half-width.
    static int Aim(float offset, float halves = 0)
    {
        // The pole's base is taken as 0.8 of the current tree's half-width right of the monkey,
        // and the pole grows 0.12 per held frame: with the next tree centred 3.0 beyond that base
        // and offset 0, n is round(3.0 / 0.12) = 25. Die's Aim(-1, -1) targets one unit left of
        // the next tree's left edge.
        float start = G.monkeys.transform.position.x + Trees()[0].GetComponent<SpriteRenderer>().bounds.extents.x * 0.8f;
        Bounds next = Trees()[1].GetComponent<SpriteRenderer>().bounds;
        int n = (int)Math.Round((next.center.x + offset + halves * next.extents.x - start) / 0.12f);
        Run("hold " + n);
        return n;
    }

    // The tenth crossing unlocks bananas: popup 0 opens and the game pauses.
    static void OpenPopUpZero()
    {
        Host.Load();
        Play();
        G.score = 9;
        Aim(0);
        Run("wait 20");
    }

    static void Die()
    {
        Aim(-1, -1);
        // 150 frames, or three seconds of game time, cover the fall and the game-over screen.
        Run("wait 150");
    }

    [Fact]
    public void StartShowsMenuWithSavedCharacterAndSound()
    {
        Constnt.setPlayer(6);
        Constnt.setSound(new Image(), null, null);
        Host.Load();
        Assert.True(G.UI.activeSelf);
        Assert.False(G.GameOver.activeSelf || G.playCanvas.activeSelf || G.selection.activeSelf);
        GameObject bg = Assert.Single(G.bgs, b => b.activeSelf);
        // A background named bgK pairs with tree K; for example, bg2 pairs with tree2.
        Assert.Equal("tree" + bg.name.Substring(2), Assert.Single(Trees()).name);
        Assert.Equal("GorillaChefStand", Anim());
        Assert.Equal(new[] { false, false, true, false }, G.monkeyFace.Select(f => f.activeSelf));
        Assert.Same(G.musicOff, G.musicImg.sprite);
    }

    [Fact]
    public void PlayPansToTheFirstTreeBeforeATapCounts()
    {
        Host.Load();
        Run("click SceneChange");
        Assert.False(G.mainScreen.activeSelf);
        Assert.True(G.playCanvas.activeSelf);
        Run("hold 5");
        Assert.Equal(0, PoleLength());
        Run("wait 15");
        // 2.42 is the camera's offset from the tree the monkey stands on, the same offset the
        // crossing test checks after a walk.
        Assert.Equal(2.42f, G.cam.transform.position.x, 2);
        Assert.Equal(4, Trees().Count);
        Assert.Equal(2, Trees().Count(t => t.activeSelf));
    }

    [Fact]
    public void CrossingScoresWalksPansAndEverySeventhRecolours()
    {
        Host.Load();
        Play();
        // 6 plus one crossing makes 7, the score at which background layers 1 and 2 turn non-white
        // and the reached tree's child takes layer 1's colour.
        G.score = 6;
        GameObject next = Trees()[1];
        int n = Aim(0);
        // Fill rises 0.015 and length 0.12 per held frame: 25 frames give 0.375 and 3.0, both 3/8
        // of full, since the pole sprite is 8 long.
        Assert.Equal(n * 0.015f, G.poleImage.fillAmount, 3);
        Assert.Equal(n * 0.12f, PoleLength(), 3);
        Run("wait 150");
        Assert.Equal("7", G.playScore.text);
        Assert.Contains("animation MonkeyWalk", Engine.Log);
        Assert.Equal("MonkeyStand", Anim());
        Assert.Same(next, Trees()[0]);
        Assert.Equal(next.transform.position.x + 2.42f, G.cam.transform.position.x, 2);
        Transform bg = G.bgs.Single(b => b.activeSelf).transform;
        Color layer1 = bg.GetChild(1).GetComponent<SpriteRenderer>().color;
        Assert.NotEqual(Color.white, layer1);
        Assert.NotEqual(Color.white, bg.GetChild(2).GetComponent<SpriteRenderer>().color);
        Assert.Equal(layer1, next.transform.GetChild(0).GetComponent<SpriteRenderer>().color);
    }

    [Fact]
    public void TapDuringWalkOrPanStartsNoPoleAndAHoldStopsAtFullLength()
    {
        Host.Load();
        Play();
        Aim(0);
        Run("wait 20");
        Assert.Equal("MonkeyWalk", Anim());
        float pole = PoleLength(), fill = G.poleImage.fillAmount;
        Run("hold 5");
        while (Anim() != "MonkeyStand")
        {
            Run("wait 1");
        }
        // Held just after the monkey stands, these three frames are expected to leave the old pole
        // unchanged.
        Run("hold 3");
        Assert.Equal(pole, PoleLength());
        Assert.Equal(fill, G.poleImage.fillAmount);
        Run("wait 30");
        // 80 held frames would reach 9.6 at 0.12 each, so the pole stops at its full 8 with fill
        // 1.
        Run("hold 80");
        Assert.Equal(1, G.poleImage.fillAmount);
        Assert.Equal(8, PoleLength());
    }

    [Fact]
    public void FallEndsInGameOverWithBestsNeverLowered()
    {
        Constnt.setPlayer(10);
        Constnt.setScore(5);
        Constnt.setBanana(1);
        // With sound off, the death sound is not logged but the vibration still is.
        Constnt.setSound(new Image(), null, null);
        Host.Load();
        Play();
        G.score = 3;
        G.bananaScore = 2;
        Vector3 cam = G.cam.transform.position;
        Die();
        Assert.Equal("GorillaDead", Anim());
        Assert.DoesNotContain("sound gorillaDead", Engine.Log);
        Assert.Contains("vibrate", Engine.Log);
        Assert.True(G.monkeys.transform.position.y < -10);
        Assert.Equal(new[] { cam.y, cam.z }, new[] { G.cam.transform.position.y, G.cam.transform.position.z });
        Assert.True(G.GameOver.activeSelf);
        Assert.False(G.playCanvas.activeSelf);
        Assert.Equal(0, Time.timeScale);
        // Bests only rise: a score of 3 leaves the best at 5, while 2 bananas raise the best of 1.
        Assert.Equal(new[] { "3", "Best: 5", "2", "Best: 2" }, new[] { G.overScore.text, G.bestScore.text, G.overBanana.text, G.bestBanana.text });
    }

    [Fact]
    public void BananasUnlockAtTenThenCountWhenHitAndRiseWhenMissed()
    {
        OpenPopUpZero();
        Assert.True(G.popUp[0].activeSelf);
        Assert.Equal(1, Constnt.isBanana());
        Run("click canclePopUp");
        Run("wait 150");
        Aim(0);
        Run("wait 40");
        string label = G.perfect.GetComponent<Text>().text;
        // Amazing is expected to add 3 bananas and Perfect 1; after any other landing, the counter
        // reads none.
        Assert.Equal(label == "Amazing" ? "3" : label == "Perfect" ? "1" : "none", G.playeBanana.text);
        Assert.True(((GameObject)Host.Field("bananacollided")).transform.position.y > 0);
        Run("wait 150");
        // The target sits 0.08 left of the next tree's right edge, a landing expected to cross
        // without taking the banana, which then rises to y 20.
        Aim(-0.08f, 1);
        Run("wait 150");
        Assert.Equal("12", G.playScore.text);
        Assert.Equal(20, Banana(0).transform.position.y);
    }

    [Fact]
    public void TurnTimerCountsDownRefillsOnPressAndKillsAtZero()
    {
        Constnt.setTenVisibie();
        Constnt.setPlayer(16);
        Host.Load();
        Play();
        Assert.True(G.timer.activeSelf);
        Assert.True(G.timerText1.enabled && !G.timerText2.enabled);
        Assert.Equal("10", G.timerText1.text);
        // 300 frames at 0.02 are 6 seconds, taking 10 down to 4; the fill is checked to one
        // decimal place against 4.9 / 11.
        Run("wait 300");
        Assert.True(G.timerText2.enabled && !G.timerText1.enabled);
        Assert.Equal("4", G.timerText2.text);
        Assert.Equal(4.9f / 11, G.timer.transform.GetChild(0).GetComponent<Image>().fillAmount, 1);
        Aim(0);
        Run("wait 150");
        Assert.True(int.Parse(G.timerText1.enabled ? G.timerText1.text : G.timerText2.text) >= 8);
        // 700 frames are 14 seconds, longer than the refilled count, so the monkey dies of it.
        Run("wait 700");
        Assert.Equal("MonkeyHelmetDead", Anim());
        Assert.Contains("sound chimpDead", Engine.Log);
        Assert.True(G.GameOver.activeSelf);
        Constnt.setThreeVisibie();
        Run("click RestartGame");
        Run("wait 20");
        Assert.Equal("3", G.timerText2.text);
    }

    [Fact]
    public void AwardsShowOncePerFlagButPopupTenEveryTime()
    {
        Host.Load();
        Play();
        G.score = 74;
        Aim(0);
        Run("wait 20");
        Assert.True(G.popUp[2].activeSelf && G.popUpCanvas.activeSelf);
        Assert.Equal(0, Time.timeScale);
        Assert.Contains("sound award", Engine.Log);
        Assert.Equal(1, Constnt.getHat(0));
        for (int i = 0; i < 2; i++)
        {
            Run("click canclePopUp");
            Run("wait 150");
            G.score = 74;
            G.bananaScore = 250;
            Aim(0);
            Run("wait 20");
            // With the hat flag now set, popup 2 stays shut on later crossings to 75, while popup
            // 10 is expected each time.
            Assert.False(G.popUp[2].activeSelf);
            Assert.True(G.popUp[10].activeSelf);
        }
    }

    [Fact]
    public void CancelPopUpHidesItAndResumes()
    {
        OpenPopUpZero();
        Run("click canclePopUp");
        Assert.False(G.popUp[0].activeSelf || G.popUpCanvas.activeSelf);
        Assert.Equal(1, Time.timeScale);
    }

    [Fact]
    public void SetCharacterClosesAwardAndOutfitKeepsSpecies()
    {
        Host.Load();
        Play();
        // 50 bananas plus one crossing unlock monkey 1 and open popup 7.
        G.bananaScore = 50;
        Aim(0);
        Run("wait 20");
        Assert.True(G.popUp[7].activeSelf);
        Assert.Equal(1, Constnt.getMonkey(1));
        Run("click setCharacter 1");
        Assert.False(G.popUp[7].activeSelf || G.popUpCanvas.activeSelf);
        Assert.Equal(1, Time.timeScale);
        Run("wait 150");
        Assert.Equal("OrangutanStand", Anim());
        // Character 6 is saved as player 13, the orangutan again in another outfit, with face 1
        // shown.
        Run("click setCharacter 6");
        Assert.Equal(13, Constnt.getPlayer());
        Assert.Equal("OrangutanMultiStand", Anim());
        Assert.Equal(new[] { false, true, false, false }, G.monkeyFace.Select(f => f.activeSelf));
    }

    [Fact]
    public void SoundButtonFlipsSettingIconAndClicks()
    {
        Host.Load();
        Run("click onSOund");
        Assert.Equal(0, Constnt.getSound());
        Assert.Same(G.musicOff, G.musicImg.sprite);
        // With sound off, these three screen clicks log no click sound; cancelling after sound is
        // back on does log one.
        Engine.Log.Clear();
        Run("click SceneChange");
        Run("click selectScreen");
        Run("click helpScreen");
        Assert.DoesNotContain("sound click", Engine.Log);
        Run("click onSOund");
        Assert.Equal(1, Constnt.getSound());
        Assert.Same(G.musicOn, G.musicImg.sprite);
        Run("click canclePopUp");
        Assert.Contains("sound click", Engine.Log);
    }

    [Fact]
    public void SelectScreenHidesMonkeyAndHomeShowsTheChosenOne()
    {
        Host.Load();
        Run("click selectScreen");
        Assert.False(G.mainScreen.activeSelf);
        Assert.True(G.selection.activeSelf);
        Assert.False(G.monkeys.activeSelf);
        Run("click setCharacter 3");
        Run("click Home");
        Assert.True(G.UI.activeSelf && G.mainScreen.activeSelf && G.monkeys.activeSelf);
        Assert.False(G.selection.activeSelf);
        Assert.Equal("BaboonStand", Anim());
    }

    [Fact]
    public void HelpScreenShows()
    {
        Host.Load();
        Run("click helpScreen");
        Assert.True(G.help.activeSelf);
    }

    [Fact]
    public void SupportEmailOpensMailAndResumes()
    {
        OpenPopUpZero();
        Run("click LinkHelpEMAIL");
        Assert.Contains("open mailto:support@game-help.example?subject=Question%20on%20monkey%20game", Engine.Log);
        Assert.False(G.popUp[0].activeSelf || G.popUpCanvas.activeSelf);
        Assert.Equal(1, Time.timeScale);
    }

    [Fact]
    public void RestartGoesStraightIntoPlayKeepingBestAndCharacter()
    {
        Constnt.setPlayer(5);
        Host.Load();
        Play();
        G.score = 4;
        Die();
        Run("click RestartGame");
        Run("wait 20");
        Assert.True(G.playCanvas.activeSelf);
        Assert.False(G.GameOver.activeSelf || G.mainScreen.activeSelf);
        Assert.Equal("OrangutanChefStand", Anim());
        Assert.Equal(4, Constnt.getScore());
        Aim(0);
        Run("wait 150");
        Assert.Equal("1", G.playScore.text);
    }

    [Fact]
    public void HomeFromGameOverShowsTheMenu()
    {
        Host.Load();
        Play();
        Die();
        Run("click Home");
        Assert.True(G.UI.activeSelf && G.mainScreen.activeSelf);
        Assert.False(G.playCanvas.activeSelf || G.GameOver.activeSelf);
        Assert.Equal(0, G.cam.transform.position.x);
        Assert.Equal(1, Time.timeScale);
    }

    [Fact]
    public void BannerInPlayOnlyAndInterstitialAtTheSavedThreshold()
    {
        // A threshold of 2 spares the first death and shows an interstitial at the second, after
        // which the count is set to 5, 6 or 7.
        Constnt.setAdNo(2);
        Host.Load();
        Assert.False(Banner().IsOnScreen);
        Play();
        Assert.True(Banner().IsOnScreen);
        Die();
        Assert.False(Banner().IsOnScreen);
        Assert.DoesNotContain("interstitial shown", Engine.Log);
        Run("click RestartGame");
        Run("wait 20");
        Die();
        Assert.Single(Engine.Log, l => l == "interstitial shown");
        Assert.InRange(Constnt.getAdNO(), 5, 7);
        // ShowInterstitialAd clears the ready flag, so its being set again means an interstitial
        // was loaded after the close.
        Assert.True(GoogleMobileAd.IsInterstitialReady);
        Engine.Log.Clear();
        for (int i = 0; i < 8; i++)
        {
            Run("click showIntrestitialOnFail");
        }
        Assert.Equal(2, Engine.Log.Count(l => l == "interstitial shown"));
    }

    [Fact]
    public void NoAdsShowsNoBannerNorInterstitial()
    {
        // noAd is written directly, since nothing in Constnt sets it.
        PlayerPrefs.SetInt("noAd", 1);
        Constnt.setAdNo(1);
        Host.Load();
        Play();
        Assert.False(Banner().IsOnScreen);
        Die();
        for (int i = 0; i < 4; i++)
        {
            Run("click showIntrestitialOnFail");
        }
        Assert.DoesNotContain("interstitial shown", Engine.Log);
    }
}
