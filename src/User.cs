/*
 * Holds a player's profile counters (rules video views and skips, test completion, total test
 * duration and test attempts) together with the current Session. All work on attempts and moves is
 * passed to that session unchanged. updateSessionTime moves the session end time to now and is
 * called by DataLogicModel after several updates, so the end date follows the latest activity.
 * ParseModel copies the five counters onto the Parse user when saveUser runs.
 */
using System;
using UnityEngine;

public class User
{
    private string username;
    private int rulesVideoViewed;
    private int rulesVideoSkipped;
    private bool testCompleted;
    private long testDuration;
    private int testAttempts;

    private Session currentSession;


    public User(string pUsername, int pRulesVideoViewed, int pRulesVideoSkipped, bool pTestCompleted, long pTestDuration,  int pTestAttempts)
    {
        username = pUsername;
        rulesVideoViewed = pRulesVideoViewed;
        rulesVideoSkipped = pRulesVideoSkipped;
        testCompleted = pTestCompleted;
        testDuration = pTestDuration;
        testAttempts = pTestAttempts;
        // Each User, and so each load from Parse, starts a new Session with the current time as
        // its start.
        currentSession = new Session();
    }

    public string Username
    {
        get
        {
            return username;
        }
        set
        {
            username = value;
        }
    }

    public int RulesVideoViewed
    {
        get
        {
            return rulesVideoViewed;
        }
        set
        {
            rulesVideoViewed = value;
        }
    }
    
    public int RulesVideoSkipped
    {
        get
        {
            return rulesVideoSkipped;
        }
        set
        {
            rulesVideoSkipped = value;
        }
    }

    public bool TestCompleted
    {
        get
        {
            return testCompleted;
        }
        set
        {
            testCompleted = value;
        }
    }

    public long TestDuration
    {
        get
        {
            return testDuration;
        }
        set
        {
            testDuration = value;
        }
    }

    public int TestAttempts
    {
        get
        {
            return testAttempts;
        }
        set
        {
            testAttempts = value;
        }
    }

    public Session CurrentSession
    {
        get
        {
            return currentSession;
        }
        set
        {
            currentSession = value;
        }
    }

    public void addRulesVideoViewed()
    {
        rulesVideoViewed++;
    }

    public void addRulesVideoSkipped()
    {
        rulesVideoSkipped++;
    }

    public void addTestAttempt()
    {
        testAttempts++;
    }

    public void addTestDuration(long pTime)
    {
        // Accumulates rather than replaces: a stored 30000 plus 12000 gives 42000.
        testDuration += pTime;
    }

    public void updateSessionTime()
    {
        // Only the end date moves, and this is the value ParseModel.saveSession sends.
        currentSession.EndDate = DateTime.Now;
    }

    public void startNewAttempt()
    {
        currentSession.startNewAttempt();
    }

    public void startNewMove()
    {
        currentSession.startNewMove();
    }

    public void endSession()
    {
        currentSession.endSession();
    }

    public void finishAttempt(bool win)
    {
        currentSession.finishAttempt(win);
    }

    public void setAttemptWin(bool win)
    {
        currentSession.setAttemptWin(win);
    }

    public void saveAttempt()
    {
        currentSession.saveAttempt();
    }

    public void finishMove(int pDisc, int pPoleStart, int pPoleEnd, bool ruleBroken, bool restart)
    {

        currentSession.finishMove(pDisc, pPoleStart, pPoleEnd, ruleBroken, restart);
    }

    public Move backPressed()
    {
        return currentSession.backPressed();
    }

    public void exitPressed()
    {
        currentSession.exitPressed();
    }

    public void restartPressed()
    {
        currentSession.restartPressed();
    }

    public void hintPressed()
    {
        currentSession.hintPressed();
    }


    public int getAttemptCount()
    {
        return currentSession.getAttemptsCount();
    }

    public int getMovesCount()
    {
        return currentSession.getMovesCount();
    }

    public Move getCurrentMove()
    {
        // The check is needed because the session has no attempt until startNewAttempt runs;
        // Current is read only when one exists.
        if (getCurrentAttempt() != null)
        {
            return getCurrentAttempt().Current;
        }

        return null;
    }

    public Attempt getCurrentAttempt()
    {
        // Null until the first startNewAttempt.
        return currentSession.currentAttempt;
    }

    public Session getCurrentSession()
    {
        return currentSession;
    }

    public bool validateWin()
    {
        // Session.validateWin does not check for a missing attempt; MainModel.validateWin turns
        // any failure from it into false.
        return currentSession.validateWin();
    }
}
