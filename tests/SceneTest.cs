/*
 * Base for scene tests: each test writes a temporary JSON store holding one user row, sets
 * PARSE_STORE to its path, logs out, builds a fresh GameScene and runs the player loop for the
 * settle time. Helpers then feed text commands to the scene, asserting that each returns an empty
 * string, and read widget state or parse the store file back to check what was saved. TearDown
 * deletes the store and clears the variable.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Text.Json.Nodes;
using NUnit.Framework;
using Parse;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Drives the start's scene as a user does, on a temporary store holding one user.
/// </summary>
public abstract class SceneTest
{
    /// <summary>
    /// The 15 moves that solve the puzzle, as pole clicks: each pair is from, to.
    /// </summary>
    protected static readonly string[] Solution = "LM LR MR LM RL RM LM LR MR ML RL MR LM LR MR".Split(' ')
        .SelectMany(m => m.Select(p => p == 'L' ? "pole left" : p == 'M' ? "pole mid" : "pole right")).ToArray();

    protected GameScene scene;
    string store;

    protected void Start(int viewed = 0, bool testCompleted = false)
    {
        // A second Start in one test deletes the earlier store first, so only the latest file is
        // left for TearDown to remove.
        if (store != null)
        {
            File.Delete(store);
        }
        store = Path.GetTempFileName();
        File.WriteAllText(store, "{\"_User\": {\"sampleUser\": {\"username\": \"player\", \"password\": \"secret\", \"rulesVideoViewed\": " + viewed
            + ", \"rulesVideoSkipped\": 0, \"testCompleted\": " + (testCompleted ? "true" : "false") + ", \"testDuration\": 0, \"testAttempts\": 0}}}");
        // The store is written and this variable set before the logout and before the new scene is
        // built.
        Environment.SetEnvironmentVariable("PARSE_STORE", store);
        ParseUser.LogOutAsync();
        scene = new GameScene();
        PlayerLoop.Run(GameScene.SettleSeconds);
    }

    /// <summary>
    /// Logs in a user who has seen the videos and passed the test, and skips to the game.
    /// </summary>
    protected void StartGame()
    {
        Start(1, true);
        LogIn();
        Play("click skip");
    }

    [TearDown]
    public void RemoveStore()
    {
        File.Delete(store);
        Environment.SetEnvironmentVariable("PARSE_STORE", null);
    }

    protected void Play(params string[] commands)
    {
        foreach (string command in commands)
        {
            // An empty result means the command succeeded; any other text fails the test, using
            // the command as the message.
            Assert.AreEqual("", scene.Run(command), command);
        }
    }

    protected void LogIn()
    {
        Play("type username player", "type password secret", "click login");
    }

    protected bool Shown(string name) => scene[name].activeInHierarchy;

    protected bool Clickable(string name) => scene.Get<Button>(name).interactable;

    protected string Text(string name) => scene.Get<Text>(name).text;

    protected Animator Animator(string name) => scene.Get<Animator>(name);

    protected User User => scene.Get<DataLogicModel>("models").CurrentUser;

    protected Attempt Attempt => User.getCurrentAttempt();

    /// <summary>
    /// A class with no rows in the store gives an empty list instead of failing.
    /// </summary>
    protected List<JsonObject> Rows(string className) =>
        (JsonNode.Parse(File.ReadAllText(store))[className]?.AsObject() ?? new JsonObject()).Select(row => row.Value.AsObject()).ToList();

    protected JsonObject StoredUser => Rows("_User").Single();

    /// <summary>
    /// Rows are ordered by their stored number field, read as an int.
    /// </summary>
    protected List<JsonObject> Moves() => Rows("Move").OrderBy(m => (int)m["number"]).ToList();

    /// <summary>
    /// Single throws unless the class has exactly one row.
    /// </summary>
    protected string OnlyId(string className) => JsonNode.Parse(File.ReadAllText(store))[className].AsObject().Single().Key;
}
