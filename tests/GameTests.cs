/*
 * Drives the game through the player's tap, slide and wait commands, then checks the printed
 * screen, the GameData fields and the sound lines written to the console. Each test starts from
 * the constructor, which resets GameData, captures console output and waits past the splash.
 * screen always holds the text returned by the last command. Type and Solve find keys by matching
 * the screen's key lines, so they rely on each key's Text being printed as its own line.
 */
using System;
using System.IO;
using System.Text.RegularExpressions;
using UnityEngine;
using Xunit;

// The game driven as the player drives it; the state is static, so the tests run one at a time,
// each from a new player's game on the home panel.
public class GameTests
{
    /// <summary>
    /// Collects everything written to Console, including each speaker line, so tests check the
    /// latest sound with EndsWith.
    /// </summary>
    private StringWriter sounds = new StringWriter();
    private string screen;

    public GameTests()
    {
        // GameData lives in a static field, so without a new instance the coins and levels of an
        // earlier test would carry over.
        GameData.Instance = new GameData();
        Console.SetOut(sounds);
        Player.Start();
        // Four seconds is 256 frames of 1/64 s, past the splash countdown, so each test begins on
        // the home panel.
        Run("wait 4");
    }

    private string Run(params string[] commands)
    {
        foreach (string command in commands) screen = Player.Run(command);
        return screen;
    }

    // taps the keys that hold these characters, in order
    private string Type(string characters)
    {
        // Takes the first key whose Text is exactly c. If none holds it, the group is empty, the
        // command becomes "tap ", and the player answers "can't: tap ", which then replaces
        // screen.
        foreach (char c in characters) Run("tap " + Regex.Match(screen, @"(key\d+)/Text  " + c + "\n").Groups[1].Value);
        return screen;
    }

    private string Solve()
    {
        // curAnswer is set by the game when a level opens, so this only works once a game panel is
        // showing.
        return Type(GameData.Instance.curAnswer);
    }

    [Fact]
    public void SplashLoadsTheGameAfterItsCountdown()
    {
        Assert.Contains("Splash  看图猜成语", Player.Start());
        // Player.Start loads scene 0 again and clears the pending invokes, so the countdown starts
        // over. One start frame plus 2.9 s stays short of it, and 0.2 s more passes it.
        Assert.Contains("Splash  看图猜成语", Run("wait 2.9"));
        Assert.Contains("GameCanvas/HomePanel/startGame", Run("wait 0.2"));
        Assert.DoesNotContain("Splash", screen);
    }

    [Fact]
    public void SettingsShowAndChangeTheVolumes()
    {
        // Both sliders start at 1 because GameData's volumes default to 1. Sliding calls the
        // slider's method through the nearest script.
        Assert.Contains("SliderMusic  slider=1\nGameCanvas/SettingPanel(Clone)/bg/music  100%", Run("tap gotoSetting"));
        Assert.Contains("SliderAudio  slider=1\nGameCanvas/SettingPanel(Clone)/bg/audio  100%", screen);
        Assert.Contains("bg/music  50%", Run("slide SliderMusic 0.5"));
        Assert.Equal(0.5f, GameObject.Find("Sound").GetComponent<AudioSource>().volume);
        Assert.Contains("bg/audio  30%", Run("slide SliderAudio 0.3"));
        Assert.DoesNotContain("SettingPanel", Run("tap back"));
        // The click of back is played at the voice volume just set, 0.3, so it is the last sound
        // line.
        Assert.EndsWith("sound: play click volume 0.3\n", sounds.ToString());
    }

    [Fact]
    public void StartOpensTheThemesAndBackReturnsHome()
    {
        Assert.Contains("ThemePanel(Clone)/gotoChengyu", Run("tap startGame"));
        Assert.DoesNotContain("HomePanel", screen);
        Assert.Contains("GameCanvas/HomePanel(Clone)/startGame", Run("tap back"));
        Assert.DoesNotContain("ThemePanel", screen);
    }

    [Fact]
    public void SolvingAnIdiomShowsSuccessThenItsResult()
    {
        Run("tap startGame", "tap gotoChengyu");
        Assert.Contains("GamePanel(Clone)/title  1\nGameCanvas/GamePanel(Clone)/bg/paint  picture=画蛇添足 240x180", screen);
        Assert.Equal(24, Regex.Matches(screen, @"keyboard/key\d+/Text  .\n").Count);
        Assert.Contains("success  答对了", Type("画蛇添足"));
        Assert.Contains("npc  anim=right", screen);
        // A first solve of a level earns 3 coins from the starting 0.
        Assert.Equal(3, GameData.Instance.Coin);
        // Success stays up for at least 1.9 s, and by 3.1 s after solving the result panel has
        // replaced it.
        Assert.Contains("GamePanel", Run("wait 1.9"));
        Run("wait 1.2");
        Assert.Contains("bg/title  画蛇添足\nGameCanvas/ResultPanel(Clone)/bg/yin  huà shé tiān zú\nGameCanvas/ResultPanel(Clone)/bg/explain  画蛇时给蛇添上脚，比喻多此一举，反而坏事。\nGameCanvas/ResultPanel(Clone)/bg/source  《战国策·齐策二》", screen);
        Assert.Contains("ResultPanel(Clone)/coin  X3", screen);
        Assert.Contains("ResultPanel(Clone)/CoinLayer(Clone)/num  3", screen);
    }

    [Fact]
    public void AWrongAnswerFailsAndASlotGivesItsKeyBack()
    {
        Run("tap startGame", "tap gotoChengyu");
        Assert.Contains("fail  答错了", Type("足添蛇画"));
        Assert.Contains("npc  anim=wrong", screen);
        Assert.DoesNotMatch(@"keyboard/key\d+/Text  足\n", screen);
        Run("tap answer0");
        Assert.DoesNotContain("answer0/Text", screen);
        Assert.Matches(@"keyboard/key\d+/Text  足\n", screen);
        Assert.DoesNotContain("fail", screen);
        Run("tap back", "tap back", "tap gotoAnimal");
        // All three slots are filled in the wrong order here. Tapping the first listed key must
        // leave its character on the keyboard.
        string key = Regex.Match(Type("鹿颈长"), @"key\d+").Value;
        Assert.Contains(key + "/Text", Run("tap " + key));
    }

    [Fact]
    public void AHintCostsThirtyCoinsOrOpensTheAdPanel()
    {
        // Exactly the price of one hint, so the first prompt leaves 0 coins and the second opens
        // the ad panel instead.
        GameData.Instance.Coin = 30;
        Run("tap startGame", "tap gotoChengyu");
        Type("蛇画");
        Run("tap prompt");
        Assert.Equal(0, GameData.Instance.Coin);
        Assert.Contains("GamePanel(Clone)/CoinLayer(Clone)/num  0", screen);
        // The two wrongly typed characters are gone from the slots after the hint, leaving only
        // its first character 画 in slot 0.
        Assert.Contains("answer0/Text  画", screen);
        Assert.DoesNotContain("answer1/Text", screen);
        Assert.DoesNotMatch(@"keyboard/key\d+/Text  画\n", screen);
        Assert.Contains("AdPanel(Clone)/text  此处将显示广告", Run("tap prompt"));
        Assert.DoesNotContain("answer1/Text", screen);
        Assert.Equal(0, GameData.Instance.Coin);
    }

    [Fact]
    public void TheHelperThinksAfterThreeSecondsWithoutATap()
    {
        // The tap on 画 comes after the 2 s wait and restarts the idle timer. The helper stays idle
        // for 2.9 s and turns to thinking at 3 s, and tapping a slot returns it to idle.
        Run("tap startGame", "tap gotoChengyu", "wait 2");
        Type("画");
        Assert.Contains("npc  anim=idle", Run("wait 2.9"));
        Assert.Contains("npc  anim=thinking", Run("wait 0.1"));
        Assert.Contains("npc  anim=idle", Run("tap answer0"));
    }

    [Fact]
    public void ABrainTeaserShowsItsQuestionAndItsExplanation()
    {
        Run("tap startGame", "tap gotoHead");
        Assert.Contains("GamePanel(Clone)/bg/title  什么人一年只工作一天？", screen);
        Assert.DoesNotContain("paint", screen);
        Solve();
        Assert.Contains("ResultPanel(Clone)/bg/title  圣诞老人\nGameCanvas/ResultPanel(Clone)/bg/single  他只在圣诞节那天送礼物。\n", Run("wait 2"));
    }

    [Fact]
    public void AnAnimalShowsItsPictureAndDescription()
    {
        Assert.Contains("bg/paint  picture=长颈鹿 240x180", Run("tap startGame", "tap gotoAnimal"));
        Solve();
        Assert.Contains("bg/title  长颈鹿\nGameCanvas/ResultPanel(Clone)/bg/yin  cháng jǐng lù\nGameCanvas/ResultPanel(Clone)/bg/single  世界上最高的动物，脖子很长，爱吃树叶。\n", Run("wait 2"));
    }

    [Fact]
    public void TheResultLeadsToTheNextLevelOrTheLevelPanel()
    {
        Run("tap startGame", "tap gotoChengyu");
        Solve();
        Assert.Contains("GamePanel(Clone)/title  2\nGameCanvas/GamePanel(Clone)/bg/paint  picture=守株待兔", Run("wait 2", "tap next"));
        Solve();
        Assert.Contains("LevelPanel(Clone)/back", Run("wait 2", "tap back"));
        // Going back from a result to the level panel starts the bg music again at full volume.
        Assert.EndsWith("sound: play bg volume 1\n", sounds.ToString());
        Assert.Contains("ThemePanel(Clone)/gotoChengyu", Run("tap back"));
        Assert.DoesNotContain("LevelPanel", screen);
        Assert.Contains("LevelPanel(Clone)/back", Run("tap gotoChengyu", "tap back"));
        Assert.EndsWith("sound: play bg volume 1\n", sounds.ToString());
    }

    [Fact]
    public void TheCoinDisplayOpensTheAdPanel()
    {
        Assert.Contains("AdPanel(Clone)/text  此处将显示广告", Run("tap startGame", "tap addCoin"));
        Assert.DoesNotContain("AdPanel", Run("tap back"));
    }

    [Fact]
    public void EveryLevelHasTwentyFourKeysHoldingItsAnswer()
    {
        Run("tap startGame");
        foreach (string mode in new[] { "gotoChengyu", "gotoHead", "gotoAnimal" })
        {
            for (int level = 0; level < 8; level++)
            {
                // All three current-level fields are set, so whichever mode opens uses this level.
                // Two backs return to the theme panel.
                GameData.Instance.curLevel = GameData.Instance.curHeadLevel = GameData.Instance.curAnimalLevel = level;
                Run("tap " + mode);
                Assert.Equal(24, Regex.Matches(screen, @"keyboard/key\d+/Text  .\n").Count);
                foreach (char c in GameData.Instance.curAnswer) Assert.Contains("/Text  " + c + "\n", screen);
                Run("tap back", "tap back");
            }
        }
    }

    [Fact]
    public void TheLastLevelIsPlayedAgainForNoCoins()
    {
        // Index 7 is the last of the eight idioms, so next reopens it with title 8. The second
        // solve leaves the coins at the 3 from the first, and the result panel shows no coin
        // reward.
        GameData.Instance.curLevel = GameData.Instance.Level = 7;
        Run("tap startGame", "tap gotoChengyu");
        Solve();
        Run("wait 2", "tap next");
        Assert.Contains("GamePanel(Clone)/title  8", screen);
        Solve();
        Run("wait 2");
        Assert.Equal(3, GameData.Instance.Coin);
        Assert.Contains("ResultPanel(Clone)/bg/title  刻舟求剑", screen);
        Assert.DoesNotContain("coin  ", screen);
        Assert.DoesNotContain("Image", screen);
        Assert.DoesNotContain("triple", screen);
    }

    [Fact]
    public void AfterSuccessTapsChangeNothing()
    {
        GameData.Instance.Coin = 30;
        Run("tap startGame", "tap gotoChengyu");
        string solved = Solve();
        // Tapping a key, a slot and the hint after success leaves the screen unchanged. The coins
        // stay at 33, the 30 given plus 3, with no hint charged.
        Assert.Equal(solved, Run("tap " + Regex.Match(solved, @"key\d+").Value, "tap answer0", "tap prompt"));
        Assert.Equal(33, GameData.Instance.Coin);
    }
}
