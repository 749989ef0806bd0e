/*
 * NUnit play-mode tests for Attempt's constructor defaults and its duration. Before each test,
 * Setup builds a new Attempt with fixed dates one day apart. Each test yields one fixed update
 * after its asserts.
 */
using System;
using System.Collections;
using NUnit.Framework;
using UnityEngine;
using UnityEngine.TestTools;

public class AttemptPlayModeTest : IPrebuildSetup
{
    Attempt attempt;

    DateTime now;
    DateTime tomorrow;

    [SetUp]
    public void Setup() {
        now = new DateTime(2000, 1, 1);
        tomorrow = new DateTime(2000, 1, 2);
        attempt = new Attempt();
    }


    [UnityTest]
    public IEnumerator NewAttemptWithBooleanTest()
    {
        attempt = new Attempt(true);

        Assert.IsTrue(attempt.PlayAgain);
        Assert.IsFalse(attempt.AttemptWon);
        yield return new WaitForFixedUpdate();
    }

    [UnityTest]
    public IEnumerator NewAttemptWithNoParametersTest()
    {
        attempt = new Attempt();
        Assert.IsFalse(attempt.PlayAgain);
        Assert.IsFalse(attempt.AttemptWon);
        yield return new WaitForFixedUpdate();
    }

    [UnityTest]
    [PrebuildSetup(typeof(MovePlayModeTest))]
    public IEnumerator attemptDurationTest()
    {
        attempt.StartDate = now;
        attempt.EndDate = tomorrow;

        // One day is 24 × 60 × 60 × 1000 = 86400000 ms.
        Assert.AreEqual(86400000, attempt.duration());
        yield return new WaitForFixedUpdate();
    }

    /// <summary>
    /// Checks the one-day duration on the attempt that Setup built; it does not call registerMove.
    /// </summary>
    [UnityTest]
    [PrebuildSetup(typeof(MovePlayModeTest))]
    public IEnumerator registerMoveTest()
    {
        attempt.StartDate = now;
        attempt.EndDate = tomorrow;

        Assert.AreEqual(86400000, attempt.duration());
        yield return new WaitForFixedUpdate();
    }
}
