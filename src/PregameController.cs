/*
 * Runs the pre-game flow: a loading video, then the instruction videos in enum order. Each one
 * waits for a next press, except CONTROLS, which offers replay or continue. Users who have watched
 * the rules before also get a skip option. Continue goes either to the test puzzle or straight to
 * the game, depending on whether the user has passed the test. Test time runs from startTimeTest
 * to testCompleted in Time.time milliseconds.
 */
using System;
using System.Collections;
using UnityEngine;
using UnityEngine.Events;
using Parse;

public class PregameController : MonoBehaviour
{
    public PregameView view;
    public MainModel model;

    ControllersModel controllers;

    /// <summary>
    /// Holds the instructions routine started by loadPregameRoutine, so that skipRulesVideoEvent
    /// can stop it.
    /// </summary>
    IEnumerator coroutine;

    long testInitialTime;

    bool nextVideo;

    // Start is called before the first frame update
    void Start()
    {
        controllers = GetComponent<ControllersModel>();
    }

    public void startPregame()
    {
        nextVideo = false;
        StartCoroutine(loadPregameRoutine());
    }

    public void testCompleted()
    {
        model.addTestAttempt();
        // Example: a start at 4000 ms and completion at Time.time 12.5 s give 12500 − 4000 = 8500
        // ms.
        long currentTestTime = (long)(Time.time * 1000) - testInitialTime;
        model.addTestDuration(currentTestTime);
        model.testCompleted();
        controllers.puzzleTestFinished();
        controllers.startNewGame();
    }

    /// <summary>
    /// Counts the try, then rebuilds the test puzzle and shows the instructions again.
    /// </summary>
    public void testFailed()
    {
        model.addTestAttempt();
        controllers.puzzleTestFinished();
        controllers.puzzleBuildPregameTest();
        controllers.messageTestInstructions();
    }

    /// <summary>
    /// The waiting routine sets the flag back to false after each video, so one press advances one
    /// video.
    /// </summary>
    public void nextVideoEvent()
    {
        nextVideo = true;
    }

    public void skipRulesVideoEvent()
    {
        StopCoroutine(coroutine);
        view.stopCurrentVideo();
        view.eraseAllPregameStates();
        model.addRulesVideoSkipped();
        controllers.startNewGame();
    }

    public void continueEvent()
    {
        StartCoroutine(continueEventRoutine());
    }

    public void startTimeTest()
    {
        testInitialTime = (long)(Time.time * 1000);
    }

    public void replayEvent()
    {
        view.eraseVideoOptionsState();
        StartCoroutine(pregameInstructionsRoutine());
    }

    public IEnumerator poleSelectedEvent(Pole.LOCATION pPole)
    {
        yield return StartCoroutine(controllers.puzzleTestPoleSelected(pPole));
        PuzzleModel.STATE testState = controllers.puzzleGetPuzzleState();
        if (testState == PuzzleModel.STATE.COMPLETED)
        {
            controllers.messageTestCompleted();
        }
        else if (testState == PuzzleModel.STATE.FAILED)
        {
            controllers.messageTestFailed();
        }
    }

    public IEnumerator loadPregameRoutine()
    {
        view.playVideo(PregameView.VIDEOS.LOADING);
        yield return new WaitForSeconds(1);
        yield return new WaitUntil(() => !view.videoIsPlaying());
        // The skip option appears only after the rules video has been watched at least once.
        if (model.userRulesVideoViewed() > 0)
        {
            view.drawVideoSkipState();
        }
        coroutine = pregameInstructionsRoutine();
        StartCoroutine(coroutine);
    }

    public IEnumerator pregameInstructionsRoutine()
    {
        // Enum.GetValues returns values in order of their underlying numbers, which sets the play
        // order; LOADING is skipped because it already played.
        Array videos = Enum.GetValues(typeof(PregameView.VIDEOS));
        //fixing starting with LOADING SCREEN
        foreach (PregameView.VIDEOS currentVid in videos)
        {
            if (currentVid != PregameView.VIDEOS.LOADING)
            {
                view.playVideo(currentVid);
                yield return new WaitForSeconds(1);
                yield return new WaitUntil(() => !view.videoIsPlaying());
                // Reaching CONTROLS counts as watching the rules and replaces the skip option with
                // the replay/continue options.
                if (currentVid == PregameView.VIDEOS.CONTROLS)
                {
                    model.addRulesVideoViewed();
                    view.eraseVideoSkipState();
                    view.drawVideoOptionsState();
                }
                else
                {
                    view.drawNextVideoState();
                    yield return new WaitUntil(() => nextVideo);
                    view.eraseNextVideoState();
                    nextVideo = false;
                }
            }
        }
    }

    public IEnumerator continueEventRoutine()
    {
        // The save runs on its own coroutine and is not awaited.
        StartCoroutine(model.saveAfterTest());
        view.deactivateVideoPlayer();
        view.eraseVideoOptionsState();
        if (!model.userTestCompleted())
        {
            controllers.puzzleBuildPregameTest();
            controllers.cameraPuzzleFirstLookAnimation();
            yield return new WaitForSeconds(3);
            controllers.messageTestInstructions();
        }
        else
        {
            controllers.startNewGame();
        }
    }
}
