/*
 * Drives the game end to end, the way a player would. Each test starts a scene with Host.Start,
 * feeds text commands such as wait, tap, swipe, touch, send and escape through Type, then checks
 * the shared Engine.lines log, the text from Host.Show, PlayerPrefs and the state of objects. Said
 * and Count match whole log lines, so the assertions depend on the exact wording the game logs.
 * The tests share static engine state, so they run one at a time, and the constructor sets English
 * before each test unless a test changes LANG itself.
 */
using System;
using System.Linq;
using UnityEngine;
using UnityEngine.Advertisements;
using UnityEngine.UI;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>One test for each thing the game does, typed into the host as a player would, then the rules they rest on.</summary>
public class GameTests
{
    /// <summary>
    /// xUnit builds a new instance for each test, so every test starts in English; the language
    /// theory overrides this before it starts its scene.
    /// </summary>
    public GameTests() => Environment.SetEnvironmentVariable("LANG", "en_US.UTF-8");

    /// <summary>
    /// Commands run in the order given, so a wait placed between two commands separates them in
    /// game time.
    /// </summary>
    static void Type(params string[] commands)
    {
        foreach (var command in commands)
            Host.Run(command);
    }

    static T Find<T>(string name) => GameObject.Find(name).GetComponent<T>();
    /// <summary>
    /// Needs an exact, whole-line match; checks on a prefix use Engine.lines.Any or Contains with
    /// StartsWith instead.
    /// </summary>
    static bool Said(string line) => Engine.lines.Contains(line);
    static int Count(string line) => Engine.lines.Count(l => l == line);

    /// <summary>
    /// With the rewarded video ready the region is expected to be 1, otherwise 0. Splitting the
    /// wait at 4.9 s and then 0.2 s checks that nothing past tracking happens before about 5 s, and
    /// that the view and the Intro scene follow right after.
    /// </summary>
    [Theory]
    [InlineData(true, "1")]
    [InlineData(false, "0")]
    public void SplashSetsTheRegionByTheRewardedVideoThenLoadsTheIntro(bool adReady, string region)
    {
        Host.Start();
        Advertisement.ready = adReady;
        Type("wait 4.9");
        // Compares the whole log, so by 4.9 s these two lines must be the only ones.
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
        // At 0.06 s sign-in and StartApp init are done but the Intro has not come in; it is logged
        // within the next 0.1 s.
        Assert.True(Said("signed in to Google Play") && Said("StartApp init") && !Said("Intro: IN"));
        Type("wait 0.1", "send Intro ShowSubtitle 0");
        Assert.True(Said("Intro: IN") && subtitle.activeSelf);
        Type("tap");
        Assert.True(Said("Intro.skipBlack: IN") && Said("Intro.introSound: IN") && !subtitle.activeSelf);
        Type("escape");
        // Escape is expected to act like a tap, so skipBlack comes in a second time.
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
        // At 0.1 s the logo is still at zero scale; after the further 1.5 s it and the play button
        // must be at full scale to three places.
        Assert.Equal(0, logo.localScale.x);
        Type("wait 1.5");
        Assert.True(Said("ad StartApp") && Said("MainMenu.dark: OUT") && Said("sound MainMenu.music"));
        Assert.Equal(1, logo.localScale.x, 3);
        Assert.Equal(1, GameObject.Find("MainMenu.playBtn").transform.localScale.x, 3);
        Assert.True(GameObject.Find("MainMenu.camera").transform.position.z < 0);
        // The sky was placed just past its left end, so it is expected to wrap to 122.88 and then
        // move left 0.25 a second over the 0.1 + 1.5 = 1.6 s waited, giving about 122.48, checked
        // to one decimal.
        Assert.Equal(122.88f - 0.25f * 1.6f, sky.position.x, 1);
        // PlayGame must load the Game scene between 0.9 s and 1.0 s after the call.
        Type("send MainMenu PlayGame", "wait 0.9");
        Assert.False(Said("scene Game"));
        Type("wait 0.1");
        Assert.True(Said("scene Game"));

        // A fresh Menu is expected to show a stored best of 12 as "12 M" within 0.02 s.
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
        // Going through the splash sets the region before the Menu opens; the Menu is then
        // expected to show the video ad once and no StartApp ad.
        Type("wait 5.1", "send Intro OpenScene", "wait 1");
        Assert.Equal(1, Count("ad video"));
        Assert.False(Said("ad StartApp"));
    }

    [Fact]
    public void LeaderBoardSignsInFirstThenShows()
    {
        Host.Start("Menu");
        // The first call only signs in. The second, now signed in, opens the board with the best
        // score, which is 0 here.
        Type("send MainMenu LeaderBoard");
        Assert.Equal("signed in to Google Play", Engine.lines.Last());
        Type("send MainMenu LeaderBoard");
        Assert.Equal("leaderboard YOUR_LEADERBOARD_ID: 0", Engine.lines.Last());
    }

    [Fact]
    public void SoundAndMusicTogglesAreKeptAndHeldToInTheGame()
    {
        Host.Start("Menu");
        // Each toggle is pressed once, going from on to off, and the choice is stored as 0 in both
        // Sound and Muzik. Once in the Game scene, playing sounds, triggers and a jump must log no
        // "sound" line after "scene Game".
        Type("wait 0.02", "send MainMenu SoundONOFF", "send MainMenu MusicONOFF", "send MainMenu PlayGame", "wait 1");
        Assert.Equal((0, 0), (PlayerPrefs.GetInt("Sound"), PlayerPrefs.GetInt("Muzik")));
        Assert.True(Said("scene Game"));
        Type("wait 0.1", "send PlaySound Play", "touch TriggerSound", "swipe up");
        Assert.DoesNotContain(Engine.lines.SkipWhile(l => l != "scene Game"), l => l.StartsWith("sound"));

        Engine.Load("Menu");
        Type("wait 0.02");
        Assert.Contains("MainMenu.soundToogle: off", Host.Show());
        // Pressing both again turns them back on. The button sound and the music play at once, and
        // the Game scene's sounds play too.
        Type("send MainMenu SoundONOFF", "send MainMenu MusicONOFF");
        Assert.True(Said("sound MainMenu.buttonSound") && Said("sound MainMenu.music"));
        Engine.Load("Game");
        Type("wait 0.1", "send PlaySound Play", "touch TriggerSound");
        Assert.True(Said("sound Sounds.music") && Engine.lines.Any(l => l.StartsWith("sound PlaySound.s")) && Engine.lines.Any(l => l.StartsWith("sound TriggerSound.s")));
    }

    [Fact]
    public void EscapeAsksToExitAndBackClosesAnAdElseQuits()
    {
        Host.Start("Menu");
        // The first escape opens the exit panel and the second closes it. ExitmeLan also closes
        // it, and only ExitLan sets Engine.quit.
        Assert.DoesNotContain("ExitPanel.exitText: DO YOU WANT TO EXIT?", Host.Show());
        Type("escape");
        Assert.Contains("ExitPanel.exitText: DO YOU WANT TO EXIT?", Host.Show());
        Type("escape");
        Assert.DoesNotContain("ExitPanel.exitText: DO YOU WANT TO EXIT?", Host.Show());
        Type("escape", "send ExitPanel ExitmeLan");
        Assert.DoesNotContain("ExitPanel.exitText: DO YOU WANT TO EXIT?", Host.Show());
        Type("send ExitPanel ExitLan");
        Assert.True(Engine.quit);

        Host.Start("Menu");
        // After a StartApp ad in the Game scene, the first escape is expected to close the ad, not
        // quit; only the next escape quits.
        Type("wait 0.1", "send MainMenu PlayGame", "wait 1", "escape");
        Assert.True(Said("ad StartApp closed") && !Engine.quit);
        Type("escape");
        Assert.True(Engine.quit);
    }

    [Fact]
    public void TheRunCountsTheDistanceScrollsAndSpeedsUp()
    {
        Host.Start("Game");
        var marker = GameObject.Find("GameEngine.meterTransorm").transform;
        var back = GameObject.Find("GameEngine.back0").transform;
        var roof = GameObject.Find("Roof").transform;
        // The game UI must come in between 0.06 s and 0.16 s after the scene starts.
        Type("wait 0.06");
        Assert.False(Said("GameMenu.gameUI: IN"));
        Type("wait 0.1");
        Assert.True(Said("GameMenu.gameUI: IN") && Said("GameMenu.dark: OUT"));
        Type("wait 10");
        // The meter is read at about 10 s and again one second later; it must have grown by 2 to 4
        // in that second.
        var meter = Find<GameEngine>("GameEngine")._meter;
        Type("wait 1");
        Assert.InRange(Find<GameEngine>("GameEngine")._meter - meter, 2, 4);
        Type("wait 7");
        // The meter text is 50 plus the marker's x cut to a whole number; for example, a marker at
        // x 30.7 gives "80 M".
        Assert.Contains($"GameEngine.meterText: {50 + (int)marker.position.x} M", Host.Show());
        // The background layer must stay within this range after 18 s, so it wraps instead of
        // drifting off.
        Assert.InRange(back.localPosition.x, -82, 62);
        Assert.True(Time.timeScale > 1 && roof.position.x < -200);
        // With the player moved to y 8, the camera's local y is expected to settle at 2 within
        // 0.02 s.
        Player().position = new Vector3(0, 8, 0);
        Type("wait 0.02");
        Assert.Equal(2, GameObject.Find("Camera").transform.localPosition.y, 3);

        // A stored StartMeter of 120 makes the next run start at 120 and reach 121 to 123 a second
        // later, and the stored value is reset to 0.
        PlayerPrefs.SetInt("StartMeter", 120);
        Engine.Load("Game");
        Type("wait 0.02");
        Assert.Contains("GameEngine.meterText: 120 M", Host.Show());
        Type("wait 1");
        Assert.InRange(Find<GameEngine>("GameEngine")._meter, 121, 123);
        Assert.Equal(0, PlayerPrefs.GetInt("StartMeter"));
    }

    static Transform Player() => GameObject.Find("Player").transform;
    static Rigidbody Body() => Find<Rigidbody>("Player");

    [Fact]
    public void SwipesJumpSlideDiveAndAnimationEventsPlay()
    {
        Host.Start("Game");
        var pc = Find<PlayerController>("Sero");
        // An up swipe sets the body's y velocity to 60 and logs state 2 once. A down swipe in the
        // air sets it to -60 with the force sound. A down swipe after landing on a roof gives
        // state 3.
        Type("wait 0.2", "swipe up");
        Assert.Equal(1, Count("Sero: State = 2"));
        Assert.Equal(60, Body().velocity.y);
        Type("swipe down");
        Assert.True(Said("sound Sounds.force"));
        Assert.Equal(-60, Body().velocity.y);
        Type("touch Roof", "swipe down");
        Assert.True(Said("Sero: State = 3"));

        // Animation events are sent by name. Jump hides the run particle, and Landing, Running and
        // RunSound bring it back with their sounds.
        Type("send Sero Jump");
        Assert.False(pc._runParticle.activeSelf);
        Type("send Sero Landing", "send Sero Running", "send Sero RunSound");
        Assert.True(Said("sound Sounds.land") && Said("sound Sounds.landFX") && Said("sound Sounds.nefes") && pc._runParticle.activeSelf);
        Assert.Contains(Engine.lines, l => l.StartsWith("sound Sounds.run"));
        Type("send Sero Sliding");
        // Sliding sets state -1, shows the slide particle and turns _bomTrigger off.
        Assert.True(Said("Sero: State = -1") && Said("sound Sounds.slide") && pc._slideParticle.activeSelf && !pc._bomTrigger.enabled);
        Type("send Sero Top");
        Assert.True(Said("Sero: Top = False"));
    }

    [Fact]
    public void ADragActsOnceAndOnlyWhenLongEnough()
    {
        Host.Start("Game");
        Type("wait 0.2");
        // The short press must leave the body still. The longer one must give exactly one jump and
        // no downward slam.
        Host.Press(0, 50, 50);
        Assert.Equal(0, Body().velocity.y);
        Host.Press(0, 60, 120, 300, -300, 300);
        Assert.Equal(1, Count("Sero: State = 2"));
        Assert.False(Said("sound Sounds.force"));
    }

    [Fact]
    public void PowerModeJumpsOnlyOnTheGroundAndSlamsOnlyInTheAir()
    {
        Host.Start("Game");
        // While in power mode, an up swipe before landing and a down swipe after landing both
        // leave the velocity at 0. A jump from the ground gives 60, a second up swipe leaves it at
        // 60, and a slam in the air gives -60. Neither jump nor slide state is logged.
        Type("wait 0.2", "touch Misket", "swipe up");
        Assert.Equal(0, Body().velocity.y);
        Type("touch Roof", "swipe down");
        Assert.Equal(0, Body().velocity.y);
        Type("swipe up");
        Assert.Equal(60, Body().velocity.y);
        Type("wait 0.2", "swipe up");
        Assert.Equal(60, Body().velocity.y);
        Type("swipe down");
        Assert.Equal(-60, Body().velocity.y);
        Assert.False(Said("Sero: State = 2") || Said("Sero: State = 3"));
    }

    [Fact]
    public void ACrashEndsTheRunAndKeepsTheBest()
    {
        Host.Start("Game");
        // A crash turns the player's collider off and throws the player upward. Two seconds later
        // the game over screen shows, and the meter is saved as best and submitted.
        Type("wait 3", "touch Wall");
        Assert.True(Said("Sero: Hit") && Said("sound Sounds.hit"));
        Assert.False(Find<CapsuleCollider>("Player").enabled);
        Type("wait 0.2");
        Assert.True(Player().position.y > 0);
        Type("wait 2");
        var meter = Find<PlayerController>("Sero")._meter;
        Assert.True(meter > 8 && Said("GameMenu.gameOver: IN") && Said("GameMenu.gameUI: OUT") && Said("sound Sounds.hitFX"));
        Assert.Equal(meter, PlayerPrefs.GetInt("Best"));
        Assert.True(Said($"leaderboard YOUR_LEADERBOARD_ID submit {meter}"));
        Assert.Contains($"GameEngine.scoreText: {meter} M", Host.Show());
        Assert.Contains($"BestText: BEST : {meter} M", Host.Show());

        // Runs 2 to 5 each end on the fired Cizer. No StartApp ad appears before a run, then
        // exactly one follows the fifth crash. The first run's best stays, and P is back at 0.
        for (int run = 2; run <= 5; run++)
        {
            Assert.False(Said("ad StartApp"));
            Type("send GameMenu PlayAgain", "wait 1", "wait 0.1", "touch KillTrigger CizerKill", "send Cizer FireOn", "touch CizerKill", "wait 2");
        }
        Assert.Equal(1, Count("ad StartApp"));
        Assert.Equal(meter, PlayerPrefs.GetInt("Best"));
        Assert.Equal(0, PlayerPrefs.GetInt("P"));
    }

    [Fact]
    public void AShortRunInRegionOneEndsWithAVideo()
    {
        Host.Start("Game");
        // In region one with P at 4, the next crash is expected to show the video ad instead of
        // StartApp.
        PlayerPrefs.SetInt("Region", 1);
        PlayerPrefs.SetInt("P", 4);
        Type("touch Wall", "wait 2");
        Assert.True(Said("ad video") && !Said("ad StartApp"));
    }

    [Fact]
    public void RoofsLandThePlayerAndPlatformsStopAtTheEdge()
    {
        Host.Start("Game");
        var roof = GameObject.Find("Roof");
        var rizaRifki = Find<RizaRifkiMoveUp>("RizaRifki");
        // Landing from the helper onto a roof logs state 1 and then 0, sets Land to true, turns
        // running and gravity on and detaches RizaRifki.
        Type("wait 0.2", "touch Helper", "touch Roof");
        Assert.True(Said("Sero: State = 1") && Said("Sero: State = 0") && Said("Sero: Land = True"));
        Assert.True(Find<PlayerController>("Sero")._running && Body().useGravity && rizaRifki.transform.parent == null);
        float x = roof.transform.position.x;
        Type("wait 0.1");
        // The roof moves 1.2 units left in 0.1 s, which is 12 units a second.
        Assert.Equal(x - 1.2f, roof.transform.position.x, 3);
        // Reaching the edge must stop the platform and hide it.
        Type("touch Edge Roof", "wait 0.1");
        Assert.False(roof.activeSelf || roof.GetComponent<MovePlatform>()._moveIt);
    }

    [Fact]
    public void AHelperHoldsThePlayerUntilASwipeThenRisesAway()
    {
        Host.Start("Game");
        var pivot = GameObject.Find("Helper.pivot").transform;
        var helper = GameObject.Find("Helper");
        var rizaRifki = GameObject.Find("RizaRifki");
        // Before contact the helper's pivot swings past 8 degrees and RizaRifki stays hidden.
        Type("wait 0.5");
        Assert.True(pivot.eulerAngles.z > 8 && !rizaRifki.activeSelf);
        Type("touch Helper", "wait 0.6");
        Assert.False(helper.activeSelf);
        Assert.True(rizaRifki.activeSelf && rizaRifki.transform.parent == Player() && !Body().useGravity);
        Assert.True(Said("Sero: State = 4") && Said("sound Sounds.tutun"));
        Assert.InRange(Player().position.y, -2.5f, -2.1f);
        float turned = pivot.eulerAngles.z;
        // An up swipe releases the player with gravity back on and freezes the pivot's angle.
        // RizaRifki then rises above y 0.5 and is hidden about a second later.
        Type("swipe up");
        Assert.True(Said("sound Sounds.tutunJump") && Body().useGravity && rizaRifki.transform.parent == null);
        Assert.Equal(turned, pivot.eulerAngles.z);
        Type("wait 0.5");
        Assert.True(rizaRifki.activeSelf && rizaRifki.transform.position.y > 0.5f);
        Type("wait 0.5");
        Assert.False(rizaRifki.activeSelf);

        // A down swipe while held also releases the player, with the release sound.
        Host.Start("Game");
        Type("wait 0.2", "swipe up", "touch Helper", "swipe down");
        Assert.True(Said("sound Sounds.release") && Body().useGravity);
    }

    [Fact]
    public void BonusesFillTheBarAndTheBallPowersUpUntilNormal()
    {
        Host.Start("Game");
        var fc = Find<FireCemil>("FireCemil");
        var ge = Find<GameEngine>("GameEngine");
        var bar = Find<Image>("LoadBar");
        // FireCemil shows one of its two models, picked by _ind. Model 0 fills the bar at 0.2 a
        // bonus, so it is full after 5; model 1 fills it at 0.1, so it needs 10. For example, the
        // third bonus on model 0 gives 0.6.
        Assert.True(fc._ms[fc._ind].activeSelf && !fc._ms[1 - fc._ind].activeSelf);
        Type("wait 0.2", "touch FireCemil", "wait 0.2");
        Assert.True(Said("FireCemil.anim: IN") && fc.transform.position.y > 10);
        int full = fc._ind == 0 ? 5 : 10;
        for (int i = 1; i <= full; i++)
        {
            Assert.False(ge._misket);
            Type("touch Bonus" + i);
            Assert.Equal(Math.Min(1, i * (fc._ind == 0 ? 0.2f : 0.1f)), bar.fillAmount, 4);
        }
        Assert.True(ge._misket && Said("GameEngine.misketUI: IN") && Said($"sound Bonus{full}.bonusSound{fc._ind}"));

        Type("touch Misket");
        Assert.True(Said("sound Sounds.misketTopOlma") && Said("Sero: Top = True") && Said("Bar: IN"));
        // Power mode sets the meter multiplier to 4, the time scale to 1.5 and _top to true.
        Assert.Equal((4, 1.5f, true), (ge._meterMult, Time.timeScale, ge._pc._top));
        Type("wait 0.1");
        Assert.True(Find<MisketTrigger>("Misket")._firevorks[0].activeSelf);
        int meter = ge._meter;
        Type("wait 1");
        // The meter grows by 17 to 19 in a second, against 2 to 4 in a normal run.
        Assert.InRange(ge._meter - meter, 17, 19);
        // Bar Normal ends power mode, restoring the multiplier and time scale with their UI and
        // sound.
        Type("send Bar Normal");
        Assert.Equal((1, false), (ge._meterMult, ge._pc._top));
        Assert.True(Time.timeScale < 1.01f && Said("GameEngine.misketUI: OUT") && Said("sound Sounds.misketTopBitme"));

        // Skipping the ball empties the bar.
        Type("touch SkipMisket");
        Assert.Equal(0, bar.fillAmount);
    }

    [Fact]
    public void AFullBarStaysFull()
    {
        Host.Start("Game");
        // With model 0 the bar is full at the fifth bonus, and each of the five after it logs
        // misketUI coming in again, six times in all. With model 1 it is logged only once, at the
        // tenth. Either way the fill stays at exactly 1.
        for (int i = 1; i <= 10; i++)
            Type("touch Bonus" + i);
        Assert.Equal(1, Find<Image>("LoadBar").fillAmount);
        Assert.Equal(Find<FireCemil>("FireCemil")._ind == 0 ? 6 : 1, Count("GameEngine.misketUI: IN"));
    }

    [Fact]
    public void ObstaclesFireExplodeSwingAndZoom()
    {
        Host.Start("Game");
        var cizer = Find<Cizer>("Cizer");
        var holder = GameObject.Find("CamHolder").transform;
        // CizerKill hurts no one while the fire is off or the kill trigger is off.
        Type("wait 0.1", "touch CizerKill", "send Cizer FireOn", "send Cizer FireOff", "send Cizer KillTriggerOff", "touch CizerKill", "send Cizer Angry");
        Assert.True(Said("sound Sounds.cizerFire") && Said("sound Sounds.cizerAngry") && !cizer._fireParticle.activeSelf);
        Assert.False(Said("Sero: Hit"));
        // The tube's blast removes Tup and shows Bomm. TupRotate must end between 1 and 29
        // degrees, and the particle must draw on the ForeGround layer.
        Type("touch FireCizerTrigger", "touch FireTonguc", "touch Tube", "send Semistan VisibleChains", "touch ZoomOut", "wait 0.5");
        Assert.True(Said("FireCizerTrigger.anim: Fire") && Said("FireTonguc.anim: IN") && Said("Semistan: IN") && Said("sound Sounds.tupExplode"));
        Assert.True(GameObject.Find("Bomm").activeSelf && GameObject.Find("Tup") == null);
        Assert.True(GameObject.Find("Semistan.chains1").activeSelf && GameObject.Find("Semistan").transform.position.x > 40);
        Assert.InRange(GameObject.Find("TupRotate").transform.eulerAngles.z, 1, 29);
        Assert.Equal("ForeGround", Find<ParticleSystemRenderer>("Particle").sortingLayerName);
        // ZoomOut pulls the camera holder to between z -6 and -5 by about 2 s, then back to 0 by
        // about 3.1 s.
        Type("wait 1.5");
        Assert.InRange(holder.position.z, -6, -5);
        Type("wait 1.1");
        Assert.Equal(0, holder.position.z);
        Type("send Sero Landing");
        Assert.NotNull(GameObject.Find("LandParticle"));
        // The landing particle must be gone within 0.52 s.
        Type("wait 0.52");
        Assert.Null(GameObject.Find("LandParticle"));
        // With the fire on, CizerKill now hits the player.
        Type("send Cizer FireOn", "touch CizerKill");
        Assert.True(Said("Sero: Hit") && cizer._fireParticle.activeSelf);
    }

    [Fact]
    public void GameOverOffersTheVideoToContinueSharesAndShowsTheBoard()
    {
        Host.Start("Game");
        PlayerPrefs.SetInt("Region", 1);
        // Six seconds of power mode bring the meter to 100 or more, enough for the continue offer
        // in region one.
        Type("wait 0.2", "touch Misket", "wait 6", "touch Wall", "wait 2");
        int meter = Find<PlayerController>("Sero")._meter;
        Assert.True(meter >= 100);
        Type("send GameMenu PlayAgain");
        Assert.Contains("WatchText: Watch the video to continue from", Host.Show());
        Assert.Contains($"WatchMeter: {meter} Meters", Host.Show());
        // Watching the video stores the meter as StartMeter and hides the offer, so the next
        // PlayAgain starts a run from that meter.
        Type("send GameMenu Watch");
        Assert.True(Said("ad rewardedVideo") && Said("The ad was successfully shown."));
        Assert.Equal(meter, PlayerPrefs.GetInt("StartMeter"));
        Assert.DoesNotContain($"WatchMeter: {meter} Meters", Host.Show());
        Type("send GameMenu PlayAgain", "wait 1.1");
        Assert.True(Said("scene Game"));
        Assert.Contains($"GameEngine.meterText: {meter} M", Host.Show());

        var share = GameObject.Find("GameMenu.shareScreen").transform;
        // The share screen is at full scale 0.1 s after ShareFB and back at 0 after a further
        // second. Each share logs one 1920x1080 screenshot.
        Type("send GameMenu ShareFB", "wait 0.1");
        Assert.Equal(1, share.localScale.x);
        Type("send GameMenu TwitterShare", "wait 1");
        Assert.Equal(0, share.localScale.x);
        Assert.Equal(1, Count("share to facebook.katana: screenshot 1920x1080"));
        Assert.Equal(1, Count("share to twi: screenshot 1920x1080"));
        // As in the menu, the first call signs in and the second shows the board, here with this
        // run's meter.
        Type("send GameMenu LeaderBoard", "send GameMenu LeaderBoard");
        Assert.Equal(new[] { "signed in to Google Play", $"leaderboard YOUR_LEADERBOARD_ID: {meter}" }, Engine.lines.TakeLast(2));
        Type("send GameMenu MainMenu", "wait 1");
        Assert.True(Said("sound Sounds.ButtonSound") && Said("scene Menu"));
    }

    /// <summary>
    /// The first row is the only one offered; each other row turns off one condition: region one, a
    /// run not already continued, a ready ad, or a meter of 100 or more.
    /// </summary>
    [Theory]
    [InlineData(1, false, true, true, true)]
    [InlineData(0, false, true, true, false)]
    [InlineData(1, true, true, true, false)]
    [InlineData(1, false, false, true, false)]
    [InlineData(1, false, true, false, false)]
    public void TheVideoIsOfferedForALongRunInRegionOneWhenReadyAndOncePerRun(int region, bool continued, bool adReady, bool longRun, bool offered)
    {
        Host.Start("Game");
        PlayerPrefs.SetInt("Region", region);
        PlayerPrefs.SetInt("StartMeter", continued ? 1 : 0);
        Advertisement.ready = adReady;
        Type("wait 0.2", longRun ? "touch Misket" : "wait 0", "wait 6", "touch Wall", "wait 2");
        Assert.Equal(longRun, Find<PlayerController>("Sero")._meter >= 100);
        Type("send GameMenu PlayAgain", "wait 1");
        Assert.Equal(offered, Host.Show().Any(l => l.StartsWith("WatchText")));
        // When the video is offered, PlayAgain shows the offer instead of reloading, so "scene
        // Game" stays at one; otherwise the scene reloads and it appears twice.
        Assert.Equal(offered ? 1 : 2, Count("scene Game"));
    }

    /// <summary>
    /// Turkish gets Turkish texts and logo 0. Other languages, German included, fall back to
    /// English texts and logo 1.
    /// </summary>
    [Theory]
    [InlineData("tr_TR.UTF-8", "ÇAKILDIN!", "EN İYİ : ", "ÇIKMAK İSTİYOR MUSUN?", 0)]
    [InlineData("en_GB.UTF-8", "CRASHED!", "BEST : ", "DO YOU WANT TO EXIT?", 1)]
    [InlineData("de_DE.UTF-8", "CRASHED!", "BEST : ", "DO YOU WANT TO EXIT?", 1)]
    public void TextsLogosAndSubtitlesFollowTheLanguage(string lang, string crashed, string best, string exit, int logo)
    {
        Environment.SetEnvironmentVariable("LANG", lang);
        Host.Start("Game");
        Assert.Contains("Language.cakildin: " + crashed, Host.Show());
        Assert.Contains("BestText: " + best, Host.Show());
        Assert.True(GameObject.Find("Language.logoLang" + logo).activeSelf);
        // The logo for the other language is expected to be gone from the scene, not just hidden,
        // so Find returns null.
        Assert.Null(GameObject.Find("Language.logoLang" + (1 - logo)));
        Engine.Load("Menu");
        Assert.True(GameObject.Find("MainMenu.logoLang" + logo).activeSelf);
        Assert.Null(GameObject.Find("MainMenu.logoLang" + (1 - logo)));
        Type("escape");
        Assert.Contains("ExitPanel.exitText: " + exit, Host.Show());
        Engine.Load("Intro");
        Type("wait 0.02", "send Intro ShowSubtitle 1");
        // The Intro's second subtitle exists only when the English logo is used.
        Assert.Equal(logo == 1, GameObject.Find("Intro.subtitles1") != null);
    }
}
