// Test helper: a fresh game driven through the host (example/): the engine reset, a temporary PlayerPrefs file, the
// server stand-in on a free port (its settings copied, the minimum version as the test asks), the host's own scene
// builders, LoadingScene launched; the screen (Console.Out) and the log (Console.Error) are captured, commands run as
// the player types them. The game's data tables that only grow (DDUpgradeDataManager) start empty, as in a new process.
using System;
using System.Collections;
using System.IO;
using System.Reflection;
using System.Text.RegularExpressions;
using Host;
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

public sealed class HostFixture : IDisposable
{
    readonly string m_dir = Directory.CreateTempSubdirectory("game-host-").FullName;
    readonly StringWriter m_screen = new StringWriter(), m_log = new StringWriter();
    readonly TextWriter m_originalOut = Console.Out, m_originalError = Console.Error;

    // playerPrefs: the saved game to start from (the text of an earlier fixture's PlayerPrefs file), as a relaunch.
    public HostFixture(int minExecuteVersion = 1, string playerPrefs = null)
    {
        EngineHost.Reset();
        foreach (FieldInfo table in typeof(DDUpgradeDataManager).GetFields(BindingFlags.Static | BindingFlags.Public | BindingFlags.NonPublic))
            (table.GetValue(null) as IList)?.Clear();
        EngineHost.PlayerPrefsPath = Path.Combine(m_dir, "playerprefs.json");
        if (playerPrefs != null) File.WriteAllText(EngineHost.PlayerPrefsPath, playerPrefs);
        string settings = Path.Combine(m_dir, "server_settings.json");
        File.WriteAllText(settings, Regex.Replace(File.ReadAllText(Path.Combine(AppContext.BaseDirectory, "server_settings.json")),
            "\"min_execute_version\":\\s*\\d+", "\"min_execute_version\": " + minExecuteVersion));
        string url = GameServer.Server.Start(0, settings, Path.Combine(m_dir, "server_data.json"));
        Console.SetOut(m_screen);
        Console.SetError(m_log);
        GameHost.Setup(url);
        Play.Launch();
    }

    // The player names the hero when the game asks (a new game does), as the first thing a player does.
    public HostFixture Named()
    {
        if (DDNicknameInputPanel.Instance.isActiveAndEnabled)
        {
            Run("type DDNicknameInputPanel nickNameInputField Faker");
            Closing("click DDNicknameInputPanel OnStartButtonClicked");
        }
        return this;
    }

    public string Screen => m_screen.ToString();
    public string Errors => m_log.ToString();   // exceptions in the game's messages, coroutines and handlers

    // Runs a command and returns what it printed.
    public string Run(string command)
    {
        int from = m_screen.GetStringBuilder().Length;
        Play.Run(command);
        return m_screen.ToString().Substring(from);
    }

    // Runs a command that closes a popup, then waits its close tween out; returns what both printed.
    public string Closing(string command) => Run(command) + Run("wait 0.4");

    // The clip the hero plays, as "state" prints it.
    public string HeroClip => Regex.Match(Run("state"), @"hero clip (\w*)").Groups[1].Value;

    // The name of the last effect sound played.
    public static string LastFx()
    {
        var source = (AudioSource)Wiring.Get(DDSoundManager.Instance, "m_fxAudioSource");
        return (typeof(AudioSource).GetField("m_lastOneShot", BindingFlags.Instance | BindingFlags.NonPublic).GetValue(source) as AudioClip)?.name;
    }

    public void Dispose()
    {
        Console.SetOut(m_originalOut);
        Console.SetError(m_originalError);
        GameServer.Server.Stop();
        EngineHost.Reset();
        Directory.Delete(m_dir, true);
    }
}
