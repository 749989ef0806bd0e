/*
 * Holds the signed-in User and does the gameplay bookkeeping on it: counters for rules videos and
 * tests, and the life of attempts in the user's session. Every method except the property,
 * getCurrentUser and loadUser dereferences currentUser. So loadUser or the CurrentUser setter must
 * run first. Several updates also stamp the session end time through updateSessionTime, so that
 * time follows the latest activity.
 */
using UnityEngine;

public class DataLogicModel : MonoBehaviour
{
    private User currentUser;
    public User CurrentUser
    {
        get
        {
            return currentUser;
        }
        set
        {
            currentUser = value;
        }
    }
    public int userRulesVideoViewed()
    {
        return currentUser.RulesVideoViewed;
    }

    public int currentAttemptMoves()
    {
        return currentUser.CurrentSession.currentAttempt.numberRealMovesToShowCurrent();
    }

    public int currentSessionAttempts()
    {
        return currentUser.CurrentSession.Attempts.Count;
    }

    public void addRulesVideoViewed()
    {
        currentUser.addRulesVideoViewed();
        currentUser.updateSessionTime();
    }

    public void addTestAttempt()
    {
        currentUser.addTestAttempt();
        currentUser.updateSessionTime();
    }

    public void loadUser(string pUsername, int pRulesVideoViewed, int pRulesVideoSkipped, bool pTestCompleted, long pTestDuration, int pTestAttempts)
    {
        currentUser = new User(pUsername, pRulesVideoViewed, pRulesVideoSkipped, pTestCompleted, pTestDuration, pTestAttempts);
    }

    public void createNewGame()
    {
        currentUser.startNewAttempt();
        currentUser.updateSessionTime();
    }

    public void restartAttempt()
    {
        // A restart records the running attempt as lost, which also stores a copy in the session's
        // list, and then opens a new attempt.
        currentUser.finishAttempt(false);
        currentUser.startNewAttempt();
        currentUser.updateSessionTime();
    }

    public User getCurrentUser()
    {
        return currentUser;
    }

    public void addRulesVideoSkipped()
    {
        currentUser.addRulesVideoSkipped();
    }

    public void testCompleted()
    {
        currentUser.TestCompleted = true;
    }

    public void addTestDuration(long pTime)
    {
        currentUser.addTestDuration(pTime);
    }

    public bool userTestCompleted()
    {
        return currentUser.TestCompleted;
    }

    public void endSession()
    {
        currentUser.endSession();
    }

    public void createNewAttempt()
    {
        // Unlike createNewGame, this does not refresh the session end time.
        currentUser.startNewAttempt();
    }

    public void finishAttempt(bool win)
    {
        currentUser.finishAttempt(win);
    }
}
