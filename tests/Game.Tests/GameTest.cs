/*
 * Base for the game tests: it gives every test instance a fresh engine, its own prefs file and a
 * fixed random seed, and resets static game state so one test's changes cannot carry into the
 * next. Its helpers run commands and find objects, components, texts and counts by path, name or
 * tag. Tests run one at a time because they share these statics and the engine.
 */
using System;
using System.IO;
using System.Linq;
using System.Reflection;
using Example;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>Each test starts the engine afresh, with prefs in a file of its own, and drives the example's commands.</summary>
public abstract class GameTest
{
    /// <summary>
    /// A new GUID per instance gives each test its own prefs file; Restart reuses it so saved data
    /// carries across a restart.
    /// </summary>
    protected readonly string Prefs = Path.Combine(Path.GetTempPath(), Guid.NewGuid() + ".prefs");

    protected GameTest()
    {
        Commands.Start(Prefs);
        // A fixed seed makes random choices such as spawn positions repeat from run to run.
        UnityEngine.Random.InitState(7);
        CSVReader.csvType = "1";
        CSVReader.read = false;
        CSVReader.csvDatas.Clear();
        CSVReader.NodeLayOutBool = true;
        SceneMaster.TransBool = true;
        BossEnemy.BossHP = 30;
        var history = BindingFlags.NonPublic | BindingFlags.Static;
        // The back history fields are private, so reflection is used to replace them with an empty
        // ten-slot array and a zero index.
        typeof(SceneMaster).GetField("BackSceneName", history).SetValue(null, new string[10]);
        typeof(SceneMaster).GetField("BackSceneCount", history).SetValue(null, 0);
    }

    protected void Restart() => Commands.Start(Prefs);
    /// <summary>
    /// Concatenates the text output of every command in order, so a test can assert on what a
    /// sequence printed.
    /// </summary>
    protected static string Run(params string[] lines) => string.Concat(lines.Select(Commands.Exec));
    /// <summary>
    /// Returns the first object matching the path, or null when none match.
    /// </summary>
    protected static GameObject Obj(string path) => Engine.Find(path).FirstOrDefault();
    protected static T Get<T>(string path) => Obj(path).GetComponent<T>();
    protected static string TextOf(string path) => Get<Text>(path).text;
    protected static string Scene => SceneManager.GetActiveScene().name;
    /// <summary>
    /// Matches the exact object name, so clones are counted as "Name(Clone)".
    /// </summary>
    protected static int Count(string name) => Engine.Objects.Count(g => g.name == name);
    protected static GameObject[] Tagged(string tag) => Engine.Objects.Where(g => g.tag == tag).ToArray();
}
