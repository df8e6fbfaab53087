using System;
using System.IO;
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>
/// Each test body runs in an application domain of its own, as a new player process would: the game
/// keeps its state in statics. The save folder is the process's setting, made new by New().
/// </summary>
static class Fresh
{
    // One game server stand-in for the whole run, in this (the test runner's) domain: a domain being
    // unloaded must hold none of its threads.
    static GameServer.StandInServer server;

    public static void New()
    {
        string dir = Path.Combine(Path.GetTempPath(), "program-test-" + Guid.NewGuid().ToString("N"));
        Directory.CreateDirectory(dir);
        Environment.SetEnvironmentVariable("UNITY_PERSISTENT_DATA_PATH", dir);
    }

    /// <summary>
    /// Starts the game as the example does, in a new domain and a new save folder, and runs the body.
    /// </summary>
    public static void Run(CrossAppDomainDelegate body)
    {
        New();
        Again(body);
    }

    /// <summary>
    /// A restart: a new domain on the same save folder; the setting points it at the game server, or at the
    /// given one.
    /// </summary>
    public static void Again(CrossAppDomainDelegate body, string serverUrl = null)
    {
        if (server == null)
        {
            server = new GameServer.StandInServer();
        }
        Environment.SetEnvironmentVariable("GAME_SERVER_URL", serverUrl ?? server.Url);
        AppDomain domain = AppDomain.CreateDomain("game", null, AppDomain.CurrentDomain.SetupInformation);
        try
        {
            Runner runner = (Runner)domain.CreateInstanceAndUnwrap(typeof(Runner).Assembly.FullName, typeof(Runner).FullName);
            string failure = runner.Run(body);
            if (failure != null)
            {
                throw new Xunit.Sdk.XunitException(failure);
            }
        }
        finally
        {
            AppDomain.Unload(domain);
        }
    }

    /// <summary>
    /// Runs in the game's domain; a failure comes back as text (xunit's exceptions don't cross domains).
    /// </summary>
    class Runner : MarshalByRefObject
    {
        public string Run(CrossAppDomainDelegate body)
        {
            try
            {
                Start();
                body();
                return null;
            }
            catch (Exception e)
            {
                return e.ToString();
            }
        }
    }

    static void Start()
    {
        Program.Start();
        EngineLoop.Run(7);
    }

    /// <summary>
    /// A typed line of the example, returning what it printed.
    /// </summary>
    public static string Do(params string[] lines)
    {
        string output = string.Empty;
        foreach (string line in lines)
        {
            output += Program.Execute(line);
        }
        return output;
    }

    /// <summary>
    /// Into the town as a player past the tutorial, chapter 1 open (the rule of the guide level).
    /// </summary>
    public static PlayerData Town()
    {
        PlayerData data = PlayerDataPrefs.GetSingleton().GetPlayerData();
        data.GuideFlowStep = GUIDE_STEP.STEP_5;
        ProxyManager.unlockGameDataProxy.CheckChapterUnlock();
        Do("tap UIRoot/UIMain/ObjStartGame", "wait 3");
        return data;
    }

    /// <summary>
    /// Set before Town: the guide level and 1-1 (two stars) passed, 1-2 open, and that much gold.
    /// </summary>
    public static void LevelsPassed(int gold)
    {
        PlayerData pd = PlayerDataPrefs.GetSingleton().GetPlayerData();
        pd.UnlockChapterEasy.Add(1);
        CottageData passed = new CottageData(1001) { highScore = 100 };
        passed.task[0] = passed.task[1] = 1;
        pd.CottageDataEasy.Add(new CottageData(9998));
        pd.CottageDataEasy.Add(passed);
        pd.CottageDataEasy.Add(new CottageData(1002));
        pd.MainPlayer.gold = gold;
    }

    public static T Panel<T>(string name) where T : UIPanelBase
    {
        return (T)UIPanelManager.Instance.GetUI(name);
    }
}
