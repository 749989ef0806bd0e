/*
 * Connects the local gameplay records in DataLogicModel with the Parse backend in ParseModel, both
 * assigned in the Inspector. The expected order is parseLogin, then loadUser, which copies the
 * signed-in Parse user's profile fields into a new local User. parseCreateSession must come before
 * any session or attempt save, because the session record is built there. The coroutines await
 * each Parse Task by checking IsCompleted every frame, and stop after logging the first task that
 * faulted or was cancelled.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Threading.Tasks;
using UnityEngine;

public class MainModel : MonoBehaviour
{

    public ParseModel parse;
    public DataLogicModel dataLogic;


    public void loadUser(string pUsername)
    {
        // Reads straight from ParseUser.CurrentUser, so it must run after a completed login. Each
        // call also builds a new User and, with it, a new Session.
        dataLogic.loadUser(pUsername, parse.parseUserGetRulesVideoViewed(), parse.parseUserGetRulesVideoSkipped(), parse.parseUserGetTestCompleted(), parse.parseUserGetTestDuration(), parse.parseUserGetTestAttempts());
    }

    public int userRulesVideoViewed()
    {
        return dataLogic.userRulesVideoViewed();
    }

    public void addRulesVideoViewed()
    {
        dataLogic.addRulesVideoViewed();
    }

    public bool userTestCompleted()
    {
        return dataLogic.userTestCompleted();
    }

    public void startNewGame()
    {
        dataLogic.createNewGame();
    }

    public void addTestAttempt()
    {
        dataLogic.addTestAttempt();
    }

    public int getCurrentAttemptMoves()
    {
        return dataLogic.currentAttemptMoves();
    }

    public int getCurrentSessionAttempts()
    {
        return dataLogic.currentSessionAttempts();
    }

    public void restartAttempt()
    {
        dataLogic.restartAttempt();
    }

    public void testCompleted()
    {
        dataLogic.testCompleted();
    }

    public void addRulesVideoSkipped()
    {
        dataLogic.addRulesVideoSkipped();
    }

    public void addTestDuration(long pTime)
    {
        dataLogic.addTestDuration(pTime);
    }

    public void endSession()
    {
        dataLogic.endSession();
    }

    public void finishAttempt(bool win)
    {
        dataLogic.finishAttempt(win);
    }

    public void finishMove(int pDisc, int pPoleStart, int pPoleEnd, bool ruleBroken, bool restart)
    {

        dataLogic.getCurrentUser().finishMove(pDisc, pPoleStart, pPoleEnd, ruleBroken, restart);
    }

    public User getUser()
    {
        return dataLogic.getCurrentUser();
    }

    public Session getSession()
    {
        return getUser().getCurrentSession();
    }

    public Attempt getAttempt()
    {
        return getUser().getCurrentAttempt();
    }

    public bool validateWin()
    {
        bool res = false;
        try
        {
            // The catch turns any exception into false, for example when no attempt has been
            // started, since Session.validateWin does not check for one.
            res = getUser().validateWin();
        }
        catch
        {
            res = false;
        }

        return res;
    }

    public Task parseLogin(string pUsername, string pPassword)
    {
        return parse.logIn(pUsername, pPassword);
    }

    public void parseLogout()
    {
         // The logout Task is dropped here, so the caller cannot tell when or whether it finished.
         parse.logOut();
    }

    public Task parseSaveUser()
    {
        return parse.saveUser(dataLogic.getCurrentUser());
    }

    public Task parseCreateSession()
    {
        return parse.createSession(dataLogic.getCurrentUser().CurrentSession);
    }

    public Task parseSaveSession()
    {
        return parse.saveSession(dataLogic.getCurrentUser().CurrentSession);
    }

    public Task parseSaveAttempt()
    {
        return parse.saveAttempt(dataLogic.getCurrentUser().getCurrentAttempt(), dataLogic.getCurrentUser().CurrentSession);
    }

    public Task parseAddMovesToAttempt()
    {
        return parse.addMovesToAttemptPublic(dataLogic.getCurrentUser().getCurrentAttempt());
    }

    public void finishApplication()
    {
        // exitPressed marks the current attempt and stores a snapshot in the session locally
        // before any network work begins.
        getUser().exitPressed();

        StartCoroutine(finishApplicationEvent());
    }

    public IEnumerator saveAttempt()
    {
        Debug.Log("Entro al ienumerator de saveattempt");
        // The attempt is saved first because each move record links to the attempt by its
        // ObjectId, which Parse assigns on this save.
        Task saveAttemptTask = parseSaveAttempt();
        // Resumes on the first frame after the task completes, whether it succeeded or not; the
        // check below tells the cases apart.
        yield return new WaitUntil(() => saveAttemptTask.IsCompleted);
        if (saveAttemptTask.IsCanceled || saveAttemptTask.IsFaulted)
        {
            Debug.Log("Error: " + saveAttemptTask.Exception);
            yield break;
        }
        Task saveMovesTask = parseAddMovesToAttempt();
        yield return new WaitUntil(() => saveMovesTask.IsCompleted);
        if (saveMovesTask.IsCanceled || saveMovesTask.IsFaulted)
        {
            Debug.Log("Error: " + saveMovesTask.Exception);
            yield break;
        }
    }
    public IEnumerator saveAfterTest()
    {
        Task saveUserTask = parseSaveUser();
        yield return new WaitUntil(() => saveUserTask.IsCompleted);
        if (saveUserTask.IsCanceled || saveUserTask.IsFaulted)
        {
            Debug.Log("Error: " + saveUserTask.Exception);
            yield break;
        }
    }

    public IEnumerator finishApplicationEvent()
    {
        // Sends the session end time, then logs out, then quits. A failing step ends the routine
        // early, so Application.Quit is not reached and the app keeps running.
        Task saveSessionTask = parseSaveSession();
        yield return new WaitUntil(() => saveSessionTask.IsCompleted);
        if (saveSessionTask.IsCanceled || saveSessionTask.IsFaulted)
        {
            Debug.Log("Error: " + saveSessionTask.Exception);
            yield break;
        }
        
        Task logOutTask = parse.logOut();
        yield return new WaitUntil(() => logOutTask.IsCompleted);
        if (logOutTask.IsCanceled || logOutTask.IsFaulted)
        {
            Debug.Log("Error: " + logOutTask.Exception);
            yield break;
        }
        
        Application.Quit();
    }

}
