/*
 * Handles game-screen events by calling MainModel, GameView and the other controllers through
 * ControllersModel. A new game builds the puzzle, runs the camera intro and waits 3 s before
 * drawing the UI. It then saves the Parse user, then the session, and only after both calls
 * model.startNewGame. Back presses are queued, and checkBackQueue replays them one at a time with
 * the buttons disabled. Start must run before any event, because it sets controllers and the
 * queue.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using Parse;
using System;
using System.Threading.Tasks;


public class GameController : MonoBehaviour
{
	public GameView view;
    public MainModel model;

    ControllersModel controllers;

    /// <summary>
    /// Back moves waiting to be animated; backEvent fills it and checkBackQueue empties it.
    /// </summary>
    Queue<Move> backQueue;

    /// <summary>
    /// True while checkBackQueue is draining, so a second call does not run a parallel loop.
    /// </summary>
    bool checkingBack;

    /// <summary>
    /// Back presses since the last restartBackUses; animations are turned off when it reaches 2.
    /// </summary>
    int backUses;

    long attemptInitialTime;

    // Start is called before the first frame update
    void Start()
    {
        controllers = GetComponent<ControllersModel>();

        backQueue = new Queue<Move>();
        checkingBack = false;

        backUses = 0;
    }

    public void restartBackUses()
    {
        backUses = 0;
    }

    public void startNewGame()
    {
        StartCoroutine(startNewGameRoutine());
    }

    public void restartNewGame()
    {
        StartCoroutine(restartNewGameRoutine());
    }

    public IEnumerator startNewGameRoutine()
    {
        controllers.playBackgroundMusic(0);
        controllers.puzzleBuildGame();
        controllers.cameraPuzzleFirstLookAnimation();
        yield return new WaitForSeconds(3);
        view.drawGameUI();

        Task saveUserTask = model.parseSaveUser();
        yield return new WaitUntil(() => saveUserTask.IsCompleted);
        // A failed save is only logged, and the routine still goes on to the next step.
        if (saveUserTask.IsCanceled || saveUserTask.IsFaulted)
        {
            Debug.Log("Error: " + saveUserTask.Exception);
        }

        Task saveSessionTask = model.parseSaveSession();
        yield return new WaitUntil(() => saveSessionTask.IsCompleted);
        if (saveSessionTask.IsCanceled || saveSessionTask.IsFaulted)
        {
            Debug.Log("Error: " + saveSessionTask.Exception);
        }

        model.startNewGame();
    }

    public IEnumerator restartNewGameRoutine()
    {
        // The model is reset first so that updateUI shows the new attempt's counts. The old game
        // puzzle is then destroyed before the new one is built.
        model.startNewGame();
        updateUI();
        controllers.playBackgroundMusic(0);
        controllers.puzzleAttemptFinished();
        controllers.puzzleBuildGame();
        controllers.cameraPuzzleFirstLookAnimation();
        yield return new WaitForSeconds(3);
    }

    public void attemptCompleted()
    {
        model.finishAttempt(true);
    }

    public void exitEvent()
    {
        model.finishAttempt(false);
        StartCoroutine(model.saveAttempt());
        model.finishApplication();
    }

    /// <summary>
    /// A call made while a drain is running returns at once. The running loop still picks up the
    /// new move, because it checks Count again after each move.
    /// </summary>
    public IEnumerator checkBackQueue()
    {
        if (!checkingBack)
        {
            checkingBack = true;
            view.disableButtonsOnBack();
            while (backQueue.Count > 0)
            {
                Move move = backQueue.Dequeue();
                yield return controllers.puzzleGameMove(move);
                updateUI();
            }
            checkingBack = false;
            view.activateButtonsOnBack();
        }
    }

    public void backEvent()
    {
        Debug.Log("IniBackEvent");
        if (model.getCurrentAttemptMoves() != 0)
        {
            backUses++;
            // Fires only on exactly the second use. A pole click in game mode turns animations
            // back on through PoleController.
            if(backUses == 2)
            {
                controllers.deactivateAnimations();
            }
            Move backMove = model.getUser().backPressed();
            if (backMove != null)
            {
                // A null move from an empty stack is not queued, but the drain is still started.
                backQueue.Enqueue(backMove);
            }
            StartCoroutine(checkBackQueue());
        }
        Debug.Log("EndBackEvent");
    }

    public void playAgainEvent(bool yes)
    {
        model.finishAttempt(true);
        StartCoroutine(model.saveAttempt());
        if (yes)
        {
            restartNewGame();
        }
        else
        {
            model.finishApplication();
        }
    }

    public void restartEvent()
    {
        model.getUser().restartPressed();
        // The save is started but not awaited before the rebuild starts.
        StartCoroutine(model.saveAttempt());
        restartNewGame();
    }
    
    public void hintEvent()
    {
        model.getUser().hintPressed();
        controllers.showMessageHint();
        // The buttons stay disabled until the hint message is closed; its action 0 calls
        // gameActivateButtons.
        view.disableButtons();
    }

    public void updateUI()
    {
        view.setMoves(model.getCurrentAttemptMoves());
        view.setAttempts(model.getCurrentSessionAttempts());
        // Error colouring is on when any move still on the stack broke a rule.
        view.changeColorOnError(!model.getAttempt().validateWin());
    }

    public IEnumerator poleSelectedEvent(Pole.LOCATION pPole)
    {
        view.disableButtons();
        yield return StartCoroutine(controllers.puzzleGamePoleSelected(pPole));
        updateUI();
        PuzzleModel.STATE gameState = controllers.puzzleGetPuzzleState();
        if (gameState == PuzzleModel.STATE.COMPLETED)
        {
            // The attempt is closed as won when the puzzle reports COMPLETED, before the finish
            // message with the play-again choice appears.
            model.getUser().finishAttempt(true);
            controllers.showMessageFinishGame();
        }
        view.activateButtons();
    }

    public void activateButtons()
    {
        view.activateButtons();
    }

}
