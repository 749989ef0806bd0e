using System;
using System.Collections;
using NUnit.Framework;
using UnityEngine;
using UnityEngine.TestTools;

public class MovePlayModeTest : IPrebuildSetup
{
    Move move;

    /// <summary>
    /// Static so the asserted values are the ones Setup passed in.
    /// </summary>
    static int discSelected = 1;
    static int poleInit = 0;
    static int poleDest = 1;
    static DateTime startDate = new DateTime(2000, 1, 1);

    [SetUp]
    public void Setup()
    {
        // All flags are set true so each getter is checked against a value other than the default.
        bool isRuleBroken = true;
        bool isRestart = true;
        bool isHint = true;
        bool isBack = true;
        move = new Move(isRuleBroken,isRestart,
            isHint,isBack,discSelected, poleInit, poleDest, startDate);
    }


    // A Test behaves as an ordinary method
    [Test]
    public void NewPlayModeTestSimplePasses()
    {
        
    }

    // A UnityTest behaves like a coroutine in Play Mode. In Edit Mode you can use
    // `yield return null;` to skip a frame.
    [UnityTest]
    public IEnumerator NewPlayModeTestWithEnumeratorPasses()
    {
        // Use the Assert class to test conditions
        // yield to skip a frame
        yield return null;
    }

    [UnityTest]
    [PrebuildSetup(typeof(MovePlayModeTest))]
    public IEnumerator NewMoveTest()
    {
        Assert.IsTrue(move.RuleBreak);
        Assert.IsTrue(move.Restart);
        Assert.IsTrue(move.Hint);
        Assert.IsTrue(move.Back);
        Assert.AreEqual(move.Disc, discSelected);
        Assert.AreEqual(move.PoleStart, poleInit);
        Assert.AreEqual(move.PoleEnd, poleDest);
        Assert.AreEqual(move.StartDate, startDate);

        // The end date is set equal to the start, so duration would be 0.
        move.EndDate = new DateTime(2000, 1, 1);
        Assert.AreEqual(move.EndDate, startDate);

        yield return new WaitForFixedUpdate();
    }

    [UnityTest]
    [PrebuildSetup(typeof(MovePlayModeTest))]
    public IEnumerator DurationMoveTest()
    {
        DateTime endDate = new DateTime(2000, 1, 2);
        move.EndDate = endDate;
        // One day after the start gives 86,400,000 ms.
        Assert.AreEqual(move.duration(), 86400000);
        yield return new WaitForFixedUpdate();
    }
}
