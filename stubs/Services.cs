// Stand-ins for the services that the game calls on a phone: Unity's ads (UnityEngine.Advertisements), StartApp's
// ads, Google Play sign-in and leaderboards, Google Analytics and Android's share sheet (the SA_ plugin classes).
// They are not rebuilt: each call does the plain thing it asks and prints one line, as a player would see it.
using System;
using System.Collections.Generic;
using UnityEngine;

namespace UnityEngine.Advertisements
{
    public enum ShowResult { Failed, Skipped, Finished }

    public class ShowOptions
    {
        public Action<ShowResult> resultCallback;
    }

    public static class Advertisement
    {
        /// <summary>The stand-in has an ad unless a test takes it away.</summary>
        public static bool ready = true;

        public static bool IsReady(string placement) => ready;

        /// <summary>The ad is watched to its end.</summary>
        public static void Show(string placement, ShowOptions options = null)
        {
            Engine.Log("ad " + placement);
            options?.resultCallback?.Invoke(ShowResult.Finished);
        }
    }
}

namespace StartApp
{
    public static class StartAppWrapper
    {
        internal static bool showing;

        public static void init() => Engine.Log("StartApp init");
        public static void loadAd() { }

        public static void showAd()
        {
            showing = true;
            Engine.Log("ad StartApp");
        }

        /// <summary>Back closes an ad on screen and returns true; with none it returns false.</summary>
        public static bool onBackPressed(string gameObjectName)
        {
            if (!showing)
                return false;
            showing = false;
            Engine.Log("ad StartApp closed");
            return true;
        }
    }
}

public class SA_Singleton<T> where T : new()
{
    public static T Instance => Engine.Singleton<T>();
}

public class GooglePlayConnection
{
    public bool IsConnected { get; private set; }

    public void Connect()
    {
        IsConnected = true;
        Engine.Log("signed in to Google Play");
    }
}

public class GooglePlayManager
{
    readonly Dictionary<string, long> best = new Dictionary<string, long>();

    public void SubmitScoreById(string leaderboardId, long score)
    {
        best[leaderboardId] = Math.Max(score, best.GetValueOrDefault(leaderboardId));
        Engine.Log("leaderboard " + leaderboardId + " submit " + score);
    }

    public void ShowLeaderBoardById(string leaderboardId) => Engine.Log("leaderboard " + leaderboardId + ": " + best.GetValueOrDefault(leaderboardId));
}

public class AndroidGoogleAnalytics
{
    public void StartTracking() => Engine.Log("analytics tracking");
    public void SendView(string view) => Engine.Log("analytics view " + view);
}

public static class AndroidSocialGate
{
    public static void StartShareIntent(string caption, string message, Texture2D texture, string packageNamePattern) =>
        Engine.Log("share to " + packageNamePattern + ": screenshot " + texture.width + "x" + texture.height);
}
