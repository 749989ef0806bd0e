/*
 * Checks the rules that the job tests rest on, in two ways. PuzzleRuleTests plays scenes through
 * SceneTest commands, while the other classes build Pole, Disc, Attempt and Session objects
 * directly and call them without a scene. The direct tests reach cases the screens can't easily
 * produce: an undo on an empty attempt, a session with no attempt started, and moves added by hand
 * with chosen flags and end dates.
 */
using System;
using NUnit.Framework;
using UnityEngine;

/// <summary>
/// The rules, branches and error paths that the jobs rest on.
/// </summary>
public class PuzzleRuleTests : SceneTest
{
    [Test]
    public void FullRightPoleInTheWrongOrderIsNoWin()
    {
        StartGame();
        // Four moves from left to right carry the small, medium, large and extra-large discs
        // across in that order, each landing on a smaller one. The right pole ends full but upside
        // down, so the state stays IN_PROGRESS, no window opens and the count is red.
        Play("pole left", "pole right", "pole left", "pole right", "pole left", "pole right", "pole left", "pole right");
        Assert.AreEqual(PuzzleModel.STATE.IN_PROGRESS, scene.Get<PuzzleModel>("models").State);
        Assert.IsFalse(Shown("window"));
        Assert.AreEqual(Color.red, scene.Get<UnityEngine.UI.Text>("movesCount").color);
    }

    [Test]
    public void DiscPutBackOnItsPoleIsNoMoveInTheGameAndFailsTheTest()
    {
        StartGame();
        // Taking the small disc out and putting it back on its own pole plays putInLeftTop but
        // records no move.
        Play("pole left", "pole left");
        Assert.AreEqual("putInLeftTop", Animator("smallDisc").lastTrigger);
        Assert.AreEqual(0, Attempt.Moves.Count);
        Assert.AreEqual("0", Text("movesCount"));

        // Start is called again within the same test to reach the practice test, where the same
        // put-back is answered as a wrong choice.
        Start();
        LogIn();
        Play("click next", "click next", "click next", "click next", "click continue", "click window", "pole left");
        Assert.AreEqual("Wrong choose \n ¡Try again!", Text("message"));
    }

    [Test]
    public void BackWithNoMoveDoesNothing()
    {
        StartGame();
        Play("click back");
        Assert.AreEqual(0, Attempt.Moves.Count);
        Assert.IsTrue(Clickable("hint") && Clickable("back"));
        // Nothing is asserted after deactivateAnimations; it only has to run without throwing.
        scene.Get<PuzzleView>("models").deactivateAnimations();
    }

    [Test]
    public void SoundTurnedOffBeforeTheGameKeepsItSilent()
    {
        // Positional form of viewed: 1 and testCompleted: true, the start that offers skip.
        Start(1, true);
        LogIn();
        Assert.IsFalse(scene.Get<MainModel>("models").validateWin());
        // Sound turned off on the video screen still holds when skip starts the game.
        Play("click soundOff", "click skip");
        Assert.IsFalse(scene.Get<AudioSource>("music").isPlaying);
    }
}

public class PoleRuleTests
{
    [Test]
    public void PoleBreaksTheRulesOnlyWithALargerDiscOnASmaller()
    {
        Pole pole = new Pole(Pole.LOCATION.RIGHT);
        // An empty pole breaks no rule, and takeOutDisc on it returns null.
        Assert.IsFalse(pole.poleBreakRules());
        Assert.IsNull(pole.takeOutDisc());
        Disc small = new Disc(Disc.SIZE.SMALL, Pole.LOCATION.RIGHT, Disc.POSITION.ANY);
        pole.putInDisc(new Disc(Disc.SIZE.LARGE, Pole.LOCATION.RIGHT, Disc.POSITION.ANY));
        pole.putInDisc(small);
        // The disc built with ANY takes position MID_BOT once put on the large one, and
        // getDiscs()[0] is the top disc.
        Assert.AreEqual(Disc.POSITION.MID_BOT, small.Position);
        Assert.AreEqual(Disc.SIZE.SMALL, pole.getDiscs()[0].Size);
        Assert.IsFalse(pole.poleBreakRules());

        // A medium disc on the small one breaks the rule; taking it out returns that top disc and
        // makes the pole valid again, with the large disc still held.
        pole.putInDisc(new Disc(Disc.SIZE.MEDIUM, Pole.LOCATION.RIGHT, Disc.POSITION.ANY));
        Assert.IsTrue(pole.poleBreakRules());
        Assert.AreEqual(Disc.SIZE.MEDIUM, pole.takeOutDisc().Size);
        Assert.IsFalse(pole.poleBreakRules());
        Assert.IsTrue(pole.poleHasDisc(Disc.SIZE.LARGE));
        Assert.IsFalse(pole.poleHasDisc(Disc.SIZE.MEDIUM));
    }
}

public class AttemptRuleTests
{
    /// <summary>
    /// Fixed start for the moves added by hand, so each duration is set by its EndDate alone.
    /// </summary>
    static readonly DateTime start = new DateTime(2000, 1, 1);

    [Test]
    public void CountsLeaveOutOneEntryAndHintsThatAreBacks()
    {
        Attempt attempt = new Attempt();
        attempt.finishMove(0, 0, 1, false, false);
        // The second move passes true where the first passes false, and the undo entry that
        // backPressed returns carries that rule break.
        attempt.finishMove(1, 0, 1, true, false);
        Assert.IsFalse(attempt.validateWin());
        Move back = attempt.backPressed();
        Assert.IsTrue(back.Back && back.RuleBreak);
        Assert.IsTrue(attempt.validateWin());
        attempt.hintPressed();
        // This entry counts as a back and not as a hint: the back count of 2 is this entry plus
        // the undo, and the hint count of 1 comes from hintPressed alone.
        attempt.Moves.Add(new Move(false, false, true, true, 0, 0, 1, start));

        Assert.AreEqual(4, attempt.numberRealMoves());
        Assert.AreEqual(0, attempt.numberMovesShown());
        Assert.AreEqual(1, attempt.numberRealMovesToShowCurrent());
        Assert.AreEqual(2, attempt.numberBackMoves());
        Assert.AreEqual(1, attempt.numberHintMoves());
    }

    [Test]
    public void AverageDurationTakesOnlyPlainMovesAndIsZeroWithoutThem()
    {
        Attempt attempt = new Attempt();
        // With no moves the average is 0.
        Assert.AreEqual(0, attempt.averageMoveDuration());
        // Both 60-second entries have a flag that leaves them out of the average, so it stays 0.
        attempt.Moves.Add(new Move(false, false, true, false, 0, 0, 1, start) { EndDate = start.AddSeconds(60) });
        attempt.Moves.Add(new Move(false, true, false, false, 0, 0, 1, start) { EndDate = start.AddSeconds(60) });
        Assert.AreEqual(0, attempt.averageMoveDuration());

        // The two plain entries of 2 and 4 seconds give (2000 + 4000) / 2 = 3000 milliseconds; the
        // first flag on the second entry doesn't exclude it.
        attempt.Moves.Add(new Move(false, false, false, false, 0, 0, 1, start) { EndDate = start.AddSeconds(2) });
        attempt.Moves.Add(new Move(true, false, false, false, 1, 0, 2, start) { EndDate = start.AddSeconds(4) });
        Assert.AreEqual(3000, attempt.averageMoveDuration());
    }

    [Test]
    public void UndoOnAnEmptyAttemptLeavesNothingToRestart()
    {
        Attempt attempt = new Attempt();
        // An undo with nothing to undo returns null; restart then neither sets PlayAgain nor adds
        // an entry, and a hint is still counted.
        Assert.IsNull(attempt.backPressed());
        attempt.restartPressed();
        Assert.IsFalse(attempt.PlayAgain);
        Assert.AreEqual(0, attempt.Moves.Count);
        attempt.hintPressed();
        Assert.AreEqual(1, attempt.numberHintMoves());
    }

    [Test]
    public void MovesAfterAnUndoAreLoggedAsNewMoves()
    {
        Attempt attempt = new Attempt();
        // The first undo finds nothing. The second is logged at index 1 after the move it undoes,
        // so the next move lands at index 2 instead of replacing the undone one.
        attempt.backPressed();
        attempt.finishMove(0, 0, 1, false, false);
        attempt.backPressed();
        attempt.finishMove(0, 0, 2, false, false);
        Assert.AreEqual(1, ((Move)attempt.Moves[0]).PoleEnd);
        Assert.AreEqual(2, ((Move)attempt.Moves[2]).PoleEnd);
    }

    [Test]
    public void SessionWithNoAttemptStartedSkipsAttemptCalls()
    {
        // A new Session has no attempt, so these calls have no effect and both counts stay 0;
        // validateWin is the one call here that throws.
        Session session = new Session();
        session.finishAttempt(true);
        session.restartPressed();
        session.exitPressed();
        session.hintPressed();
        session.finishMove(0, 0, 1, false, false);
        Assert.IsNull(session.backPressed());
        Assert.AreEqual(0, session.getAttemptsCount());
        Assert.AreEqual(0, session.getMovesCount());
        Assert.Throws<NullReferenceException>(() => session.validateWin());
        // endSession still sets EndDate without any attempt.
        session.endSession();
        Assert.AreNotEqual(DateTime.MinValue, session.EndDate);
    }
}
