using System;
using System.Linq;
using UnityEngine;
using UnityEngine.Advertisements;
using UnityEngine.UI;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>One test a job of the game, typed into the host as a player would, then the rules the jobs rest on.</summary>
public class Jobs
{
    public Jobs() => Environment.SetEnvironmentVariable("LANG", "en_US.UTF-8");

    static void Type(params string[] commands)
    {
        foreach (var command in commands)
            Host.Run(command);
    }

    static T Find<T>(string name) => GameObject.Find(name).GetComponent<T>();
    static bool Said(string line) => Engine.lines.Contains(line);
    static int Count(string line) => Engine.lines.Count(l => l == line);

    [Theory]
    [InlineData(true, "1")]
    [InlineData(false, "0")]
    public void SplashSetsTheRegionByTheRewardedVideoThenLoadsTheIntro(bool adReady, string region)
    {
        Host.Start();
        Advertisement.ready = adReady;
        Type("wait 4.9");
        Assert.Equal(new[] { "scene Splash", "analytics tracking" }, Engine.lines);
        Type("wait 0.2");
        Assert.Equal(new[] { "analytics view " + region, "scene Intro" }, Engine.lines.Skip(2).Take(2));
    }

    [Fact]
    public void IntroPlaysSignsInAndIsSkippedToTheMenu()
    {
        Host.Start("Intro");
        var subtitle = GameObject.Find("Intro.subtitles0");
        Type("wait 0.06");
        Assert.True(Said("signed in to Google Play") && Said("StartApp init") && !Said("Intro: IN"));
        Type("wait 0.1", "send Intro ShowSubtitle 0");
        Assert.True(Said("Intro: IN") && subtitle.activeSelf);
        Type("tap");
        Assert.True(Said("Intro.skipBlack: IN") && Said("Intro.introSound: IN") && !subtitle.activeSelf);
        Type("escape");
        Assert.Equal(2, Count("Intro.skipBlack: IN"));
        Type("send Intro OpenScene", "wait 0.02");
        Assert.True(Said("scene Menu"));
    }

    [Fact]
    public void MainMenuComesInAndLoadsTheGameOrTheIntro()
    {
        Host.Start("Menu");
        Assert.Contains("MainMenu.bestScore: ", Host.Show());
        var logo = GameObject.Find("MainMenu.textLogo").transform;
        var sky = GameObject.Find("MainMenu.sky0").transform;
        sky.position = new Vector3(-122.87f, 0, 0);
        Type("wait 0.1");
        Assert.Equal(0, logo.localScale.x);
        Type("wait 1.5");
        Assert.True(Said("ad StartApp") && Said("MainMenu.dark: OUT") && Said("sound MainMenu.music"));
        Assert.Equal(1, logo.localScale.x, 3);
        Assert.Equal(1, GameObject.Find("MainMenu.playBtn").transform.localScale.x, 3);
        Assert.True(GameObject.Find("MainMenu.camera").transform.position.z < 0);
        Assert.Equal(122.88f - 0.25f * 1.6f, sky.position.x, 1);
        Type("send MainMenu PlayGame", "wait 0.9");
        Assert.False(Said("scene Game"));
        Type("wait 0.1");
        Assert.True(Said("scene Game"));

        PlayerPrefs.SetInt("Best", 12);
        Engine.Load("Menu");
        Type("wait 0.02");
        Assert.Contains("MainMenu.bestScore: 12 M", Host.Show());
        Type("send MainMenu IntroScene", "wait 1");
        Assert.True(Said("scene Intro"));
    }

    [Fact]
    public void MenuShowsTheVideoOnceInRegionOne()
    {
        Host.Start();
        Type("wait 5.1", "send Intro OpenScene", "wait 1");
        Assert.Equal(1, Count("ad video"));
        Assert.False(Said("ad StartApp"));
    }

    [Fact]
    public void LeaderBoardSignsInFirstThenShows()
    {
        Host.Start("Menu");
        Type("send MainMenu LeaderBoard");
        Assert.Equal("signed in to Google Play", Engine.lines.Last());
        Type("send MainMenu LeaderBoard");
        Assert.Equal("leaderboard YOUR_LEADERBOARD_ID: 0", Engine.lines.Last());
    }

    [Fact]
    public void Probe()
    {
        Host.Start();
        Type("wait 5.1");
        Assert.True(Said("scene Intro"));
    }
}
