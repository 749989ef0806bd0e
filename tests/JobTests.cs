/*
 * Plays the game from start to finish through the SceneTest helpers, then checks both the screen
 * and the stored records. Start sets up a scene, optionally with the stored user's rules-video
 * count and practice-test flag. Play feeds in text commands such as "click next", "pole left",
 * "type username player" or "mouse x y". The asserts then read widget text and state, animator
 * triggers, and the rows that Rows returns for a backend class name. Many tests pass through the
 * same login, rule-video and practice screens, so a change to one of those screens shows up in
 * several tests at once.
 */
using System.Collections.Generic;
using System.Linq;
using System.Text.Json.Nodes;
using NUnit.Framework;
using Parse;
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.Video;

/// <summary>
/// One test for each job of the game, played from typed commands as a user does.
/// </summary>
public class JobTests : SceneTest
{
    [Test]
    public void LogInFailsOnAWrongPasswordThenLoadsTheUser()
    {
        // Viewed seeds the stored user's rules-video count, and User.RulesVideoViewed reads back
        // the same 2 after login.
        Start(viewed: 2);
        Play("type username player", "type password wrong", "click login");
        Assert.IsTrue(Shown("loginFailedImage"));
        Assert.AreEqual("", scene.Get<InputField>("username").text);
        Assert.AreEqual("", scene.Get<InputField>("password").text);
        Assert.IsTrue(Clickable("login"));
        // A failed login opens no session; the single LogSession row appears only after the
        // successful login.
        Assert.IsEmpty(Rows("LogSession"));

        LogIn();
        Assert.IsFalse(Shown("login"));
        Assert.AreEqual(2, User.RulesVideoViewed);
        Assert.AreEqual("sampleUser", Rows("LogSession").Single()["user"]["objectId"].GetValue<string>());
        // The loading video has played, and the first instruction video after it.
        Assert.AreEqual("gameObjective", scene.Get<VideoPlayer>("video").clip.name);
    }

    [Test]
    public void VideosPlayWithNextThenReplay()
    {
        // With the default start the skip button stays hidden after login, unlike the start with
        // one viewing and the test completed.
        Start();
        LogIn();
        Assert.IsFalse(Shown("skip"));
        // Three clicks on next bring up ruleThree; the fourth ends the series, counts one viewing
        // and offers replay and continue.
        Play("click next", "click next", "click next");
        Assert.AreEqual("ruleThree", scene.Get<VideoPlayer>("video").clip.name);
        Play("click next");
        Assert.IsFalse(Shown("next"));
        Assert.IsTrue(Shown("replay") && Shown("continue"));
        Assert.AreEqual(1, User.RulesVideoViewed);

        // Replay runs the series again, and a second full pass raises the count to 2.
        Play("click replay");
        Assert.IsFalse(Shown("replay"));
        Play("click next", "click next", "click next", "click next");
        Assert.AreEqual(2, User.RulesVideoViewed);
    }

    [Test]
    public void SkipStartsTheGame()
    {
        Start(viewed: 1, testCompleted: true);
        LogIn();
        Play("click skip");
        Assert.IsFalse(scene.Get<VideoPlayer>("video").isPlaying);
        Assert.IsTrue(Shown("hint"));
        // The skip is stored on the user record as well as stopping the video.
        Assert.AreEqual(1, (int)StoredUser["rulesVideoSkipped"]);
    }

    [Test]
    public void ContinueSavesTheUserAndStartsThePracticeTest()
    {
        Start();
        LogIn();
        // Continue saves rulesVideoViewed to the stored user and turns the video player off,
        // rather than only stopping it, before the practice message shows.
        Play("click next", "click next", "click next", "click next", "click continue");
        Assert.AreEqual(1, (int)StoredUser["rulesVideoViewed"]);
        Assert.IsFalse(scene.Get<VideoPlayer>("video").enabled);
        Assert.AreEqual("Put the selected disc on top of the larger disc", Text("message"));
        Assert.IsFalse(Shown("hint"));
    }

    [Test]
    public void PracticeTestFailsThenPasses()
    {
        Start();
        LogIn();
        // After the first click on window, the poles animator has leftPole set and the medium disc
        // has its takeOutLeftBottom trigger.
        Play("click next", "click next", "click next", "click next", "click continue", "click window");
        Assert.IsTrue(Animator("poles").GetBool("leftPole"));
        Assert.AreEqual("takeOutLeftBottom", Animator("mediumDisc").lastTrigger);

        // Mid is answered as wrong and right as correct; each closing click on window counts a
        // practice attempt, so the failure and the success store 2.
        Play("pole mid");
        Assert.AreEqual("Wrong choose \n ¡Try again!", Text("message"));
        Play("click window");
        Assert.AreEqual(1, User.TestAttempts);
        Assert.AreEqual("Put the selected disc on top of the larger disc", Text("message"));

        Play("click window", "pole right");
        Assert.AreEqual("Test completed", Text("message"));
        Play("click window");
        Assert.AreEqual(2, (int)StoredUser["testAttempts"]);
        Assert.IsTrue((bool)StoredUser["testCompleted"]);
        Assert.Greater((long)StoredUser["testDuration"], 0);
        Assert.IsTrue(Shown("hint"));
    }

    [Test]
    public void GameIsSolvedInFifteenMoves()
    {
        StartGame();
        Assert.AreEqual("initLeftBottom", Animator("xLargeDisc").lastTrigger);
        Assert.AreEqual("initLeftTop", Animator("smallDisc").lastTrigger);
        // The first two commands make one move, so Solution gives its pole commands as take-out
        // and put-in pairs; the whole list makes 15 moves, the fewest for four discs (2^4 − 1).
        Play(Solution.Take(2).ToArray());
        Assert.AreEqual("1", Text("movesCount"));
        Play(Solution.Skip(2).ToArray());
        Assert.AreEqual("15", Text("movesCount"));
        // The count stays white only while no move has broken the rule; it turns red when a larger
        // disc lands on a smaller one.
        Assert.AreEqual(Color.white, scene.Get<Text>("movesCount").color);
        Assert.AreEqual("Play again", Text("message"));
        Assert.IsTrue(Shown("yes") && Shown("no"));
        Assert.IsTrue(Attempt.AttemptWon);
        Assert.IsFalse(Attempt.Moves.Cast<Move>().Any(m => m.RuleBreak));
    }

    [Test]
    public void BackUndoesTheLastMoveAndTheSecondTurnsAnimationsOff()
    {
        StartGame();
        // The first pair moves the small disc from left to mid; the second puts the medium disc,
        // now on top of the left pole, onto it, breaking the rule.
        Play("pole left", "pole mid", "pole left", "pole mid");
        Assert.AreEqual(Color.red, scene.Get<Text>("movesCount").color);
        Assert.IsTrue(((Move)Attempt.Moves[1]).RuleBreak);

        // Back undoes only the last move: the medium disc gets its putInLeftMidTop trigger, and
        // the count drops to 1 and turns white again.
        Play("click back");
        Assert.AreEqual("1", Text("movesCount"));
        Assert.AreEqual(Color.white, scene.Get<Text>("movesCount").color);
        Assert.AreEqual("putInLeftMidTop", Animator("mediumDisc").lastTrigger);
        Assert.AreEqual(1, Attempt.numberBackMoves());

        // After the second back the small disc is set straight to a state rather than given a
        // trigger, yet the next pole click plays a take-out trigger again.
        Play("click back");
        Assert.AreEqual("0", Text("movesCount"));
        Assert.AreEqual("puzzle_disc_standLeftTop", Animator("smallDisc").lastState);

        Play("pole left");
        Assert.AreEqual("takeOutLeftTop", Animator("smallDisc").lastTrigger);
    }

    [Test]
    public void HintShowsAMessageAndLocksTheButtonsUntilClosed()
    {
        StartGame();
        Play("click hint");
        // Either of two hint texts is accepted, so the test does not depend on which one is shown.
        CollectionAssert.Contains(new[] { "The top disc moves the most.", "Try to free the big disc." }, Text("message"));
        // While the message is open the four buttons stay locked, and the hint is already counted
        // on the attempt before the window closes.
        Assert.IsFalse(Clickable("hint") || Clickable("back") || Clickable("restart") || Clickable("exit"));
        Assert.AreEqual(1, Attempt.numberHintMoves());

        Play("click window");
        Assert.IsFalse(Shown("window"));
        Assert.IsTrue(Clickable("hint") && Clickable("back") && Clickable("restart") && Clickable("exit"));
    }

    [Test]
    public void RestartSavesTheAttemptAndBuildsANewPuzzle()
    {
        StartGame();
        // Restart saves the current attempt with playAgain set and no win; its stored moves are
        // the one move made (pole 0 to pole 1) followed by a row marked restart.
        Play("pole left", "pole mid", "click restart");
        JsonObject attempt = Rows("Attempt").Single();
        Assert.IsTrue((bool)attempt["playAgain"]);
        Assert.IsFalse((bool)attempt["win"]);
        List<JsonObject> moves = Moves();
        Assert.AreEqual(0, (int)moves[0]["poleInit"]);
        Assert.AreEqual(1, (int)moves[0]["poleDest"]);
        Assert.IsTrue((bool)moves[1]["restart"]);
        Assert.AreEqual("0", Text("movesCount"));
        Assert.AreEqual("1", Text("attemptsCount"));
        // The attempt counter reads 1, and the small disc's initLeftTop trigger shows the discs
        // set back to their start.
        Assert.AreEqual("initLeftTop", Animator("smallDisc").lastTrigger);

        scene.Get<PuzzleView>("models").destroyGame();
        Assert.IsTrue(new[] { "smallDisc", "mediumDisc", "largeDisc", "xLargeDisc" }.All(disc => Animator(disc).lastTrigger == "restart"));
    }

    [Test]
    public void PlayAgainYesStartsANewGameAndNoQuits()
    {
        StartGame();
        // A hint opened and closed before solving does not stop the attempt from counting as won.
        Play("click hint", "click window");
        Play(Solution);
        // A click on the window itself leaves the question open.
        Play("click window");
        Assert.IsTrue(Shown("yes") && Shown("no"));
        // Yes stores the won attempt and its moves, clears the count and leaves the game running.
        Play("click yes");
        Assert.IsTrue((bool)Rows("Attempt").Single()["win"]);
        Assert.IsNotEmpty(Rows("Move"));
        Assert.AreEqual("0", Text("movesCount"));
        Assert.IsFalse(Application.quitRequested);

        Play(Solution);
        // A second solved game followed by no gives a second won attempt row, then the session
        // save and the quit.
        Play("click no");
        Assert.AreEqual(2, Rows("Attempt").Count);
        Assert.IsTrue(Rows("Attempt").All(a => (bool)a["win"]));
        AssertSessionSavedAndQuit();
    }

    [Test]
    public void ExitSavesTheAttemptAndTheSessionThenQuits()
    {
        StartGame();
        // Exit stores the unfinished attempt, whose one move ends on pole 1, before the session is
        // saved.
        Play("pole left", "pole mid", "click exit");
        Assert.IsFalse((bool)Rows("Attempt").Single()["win"]);
        Assert.AreEqual(1, (int)Moves()[0]["poleDest"]);
        AssertSessionSavedAndQuit();
    }

    [Test]
    public void BackendRecordsJoinUserSessionAttemptAndMoves()
    {
        StartGame();
        // Two moves (the second breaking the rule), a hint, closing the window, one back and exit
        // give four move rows: the two moves, the hint and the back.
        Play("pole left", "pole mid", "pole left", "pole mid", "click hint", "click window", "click back", "click exit");
        Assert.AreEqual(1, (int)StoredUser["rulesVideoViewed"]);
        JsonObject session = Rows("LogSession").Single();
        Assert.AreEqual("sampleUser", (string)session["user"]["objectId"]);
        Assert.AreEqual("Desktop", (string)session["deviceType"]);
        Assert.AreEqual("Date", (string)session["startDate"]["__type"]);

        JsonObject attempt = Rows("Attempt").Single();
        Assert.AreEqual(0, (int)attempt["number"]);
        Assert.AreEqual(1, (int)attempt["amountBack"]);
        Assert.AreEqual(1, (int)attempt["amountHint"]);
        Assert.AreEqual(4, (int)attempt["numberMoves"]);
        // numberMovesShown is 1 because the back undid the second move, while numberMoves still
        // counts all four rows.
        Assert.AreEqual(1, (int)attempt["numberMovesShown"]);
        Assert.IsFalse((bool)attempt["playAgain"]);
        // The whole attempt's duration can't be shorter than the average of its moves.
        Assert.GreaterOrEqual((long)attempt["duration"], (long)attempt["averageMoveDuration"]);

        List<JsonObject> moves = Moves();
        Assert.AreEqual(attempt["moves"].AsArray().Count, moves.Count);
        Assert.IsTrue((bool)moves[1]["ruleBroken"] && !(bool)moves[1]["goBack"]);
        Assert.IsTrue((bool)moves[2]["hint"]);
        // The back row copies ruleBroken from the move it undid and records disc 1.
        Assert.IsTrue((bool)moves[3]["goBack"] && (bool)moves[3]["ruleBroken"]);
        Assert.AreEqual(1, (int)moves[3]["disc"]);
        // Every move row points to the single attempt and the single session by objectId.
        Assert.IsTrue(moves.All(m => (string)m["attempt"]["objectId"] == OnlyId("Attempt") && (string)m["session"]["objectId"] == OnlyId("LogSession")));
    }

    [Test]
    public void SoundPlaysWithTheGameAndTurnsOffAndOn()
    {
        StartGame();
        AudioSource music = scene.Get<AudioSource>("music");
        Assert.IsTrue(music.isPlaying);
        Assert.AreEqual("TowerHBGmusic", music.clip.name);
        Play("click soundOff");
        Assert.IsFalse(music.isPlaying);
        Assert.IsTrue(music.mute);
        // After sound on, only the mute flag is checked, not whether the music plays again.
        Play("click soundOn");
        Assert.IsFalse(music.mute);
    }

    [Test]
    public void PoleClickPlaysItsParticlesAndTheFollowerTracksTheMouse()
    {
        StartGame();
        // Only the clicked pole's particles play.
        Play("pole mid");
        Assert.IsTrue(scene.Get<ParticleSystem>("midParticles").isPlaying);
        Assert.IsFalse(scene.Get<ParticleSystem>("leftParticles").isPlaying);

        // The follower takes (50, 50, -250) for this pointer, and a point further left and higher
        // moves it to a smaller x and a larger y.
        Play("mouse 960 540");
        Assert.AreEqual(new Vector3(50, 50, -250), scene["follower"].transform.localPosition);
        Play("mouse 100 900");
        Assert.Less(scene["follower"].transform.localPosition.x, 50);
        Assert.Greater(scene["follower"].transform.localPosition.y, 50);
    }

    [Test]
    public void CameraTakesAFirstLookAndDiscRoutinesMoveADisc()
    {
        Start();
        LogIn();
        Play("click next", "click next", "click next", "click next", "click continue");
        // Continue gives the camera its firstLook trigger and places it at (-14, 8, 5).
        Assert.AreEqual("firstLook", Animator("camera").lastTrigger);
        Assert.AreEqual(new Vector3(-14, 8, 5), scene["camera"].transform.position);

        discController disc = scene.Get<discController>("smallDisc");
        disc.StartCoroutine(disc.takeOutDiscRoutine());
        // Run(2) plays Math.Round(2 / 0.02) = 100 frames of game time, enough for the routine to
        // lift the disc above y = 4 with no real waiting.
        PlayerLoop.Run(2);
        Assert.Greater(disc.transform.position.y, 4);
        disc.StartCoroutine(disc.putDiscRoutine(1, 4));
        // Another 100 frames let putDiscRoutine(1, 4) bring the disc below y = 1.
        PlayerLoop.Run(2);
        Assert.Less(disc.transform.position.y, 1);
    }

    /// <summary>
    /// Shared end of the quit tests. DateTime.MinValue would store a year-0001 endDate, so the
    /// prefix check shows that an end date was set; the current user must also be logged out, and
    /// Application.Quit must have been called.
    /// </summary>
    void AssertSessionSavedAndQuit()
    {
        StringAssert.DoesNotStartWith("0001", (string)Rows("LogSession").Single()["endDate"]["iso"]);
        Assert.IsNull(ParseUser.CurrentUser);
        Assert.IsTrue(Application.quitRequested);
    }
}
