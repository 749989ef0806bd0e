/*
 * Routes calls from other scripts to the controller components of one scene, so callers need only
 * a reference to this object. Start caches five controllers. The camera controller comes from the
 * assigned mainCamera object. The puzzle, pregame, message and game controllers come from this
 * same GameObject, and the sound controller from this object or its children. Every other method
 * just forwards to one of those components, so none of them can be used before Start has run.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class ControllersModel : MonoBehaviour {

    /// <summary>
    /// Must be assigned in the Inspector, because Start reads the MainCameraController from it and
    /// fails if it is left empty.
    /// </summary>
    public GameObject mainCamera;

    private MainCameraController cameraController;
    private LoginController login;
    private PregameController pregame;
    private PuzzleController puzzle;
    private MessageController message;
    private GameController game;
    private SoundController sound;


    // Use this for initialization
    void Start () {
        cameraController = mainCamera.GetComponent<MainCameraController>();
        puzzle = GetComponent<PuzzleController>();
        pregame = GetComponent<PregameController>();
        message = GetComponent<MessageController>();
        game = GetComponent<GameController>();
        sound = GetComponentInChildren<SoundController>();
    }

    //Pregame section

    public void pregameStart() {
        pregame.startPregame();
    }

    public void pregamePoleSelectedEvent(Pole.LOCATION pPole)
    {
        // The coroutine runs on this component, so deactivating or destroying this GameObject
        // stops it partway through.
        StartCoroutine(pregame.poleSelectedEvent(pPole));
    }

    public void pregameTestFailed()
    {
        pregame.testFailed();
    }

    public void pregameTestCompleted()
    {
        pregame.testCompleted();
    }

    //Camera section

    public void cameraPuzzleFirstLookAnimation() {
        cameraController.puzzleFirstLookAnimation();
    }

    //Message section

    public void messageTestInstructions()
    {
        message.showMessageTestInstructions();
    }

    public void messageTestFailed()
    {
        message.showMessageTestFailed();
    }

    public void messageTestCompleted()
    {
        message.showMessageTestCompleted();
    }

    public void showMessageHint()
    {
        message.showMessageHint();
    }

    public void showMessageFinishGame()
    {
        message.showMessageGameCompleted();
    }

    //Puzzle section

    public void activateAnimations()
    {
        // game.restartBackUses runs on every activation, ahead of the puzzle's own activation.
        game.restartBackUses();
        puzzle.activateAnimations();
    }

    public void deactivateAnimations()
    {
        puzzle.deactivateAnimations();
    }

    public void puzzleBuildPregameTest()
    {
        puzzle.buildPregameTest();
    }

    public void puzzleBuildGame()
    {
        puzzle.buildGame();
    }

    public void puzzleStartTest()
    {
        // The pregame's startTimeTest is called before puzzle.startTest, so anything timed from
        // that call also covers the puzzle's setup.
        pregame.startTimeTest();
        puzzle.startTest();
    }

    public void puzzleAttemptFinished()
    {
        puzzle.attemptFinished();
    }

    public IEnumerator puzzleTestPoleSelected(Pole.LOCATION pPole)
    {
        // Yielding the inner IEnumerator makes Unity run it as a nested routine and resume here
        // only when it ends. This happens only if the caller starts the wrapper with
        // StartCoroutine; calling it without iterating does nothing.
        yield return puzzle.testPoleSelected(pPole);
    }

    public IEnumerator puzzleGamePoleSelected(Pole.LOCATION pPole) {
        yield return puzzle.gamePoleSelected(pPole);
    }

    public IEnumerator puzzleGameMove(Move pMove)
    {
        yield return puzzle.makeMovement(pMove);
    }

    public PuzzleModel.STATE puzzleGetPuzzleState()
    {
        return puzzle.getPuzzleState();
    }

    public void puzzleTestFinished()
    {
        puzzle.testFinished();
    }

    //Game section

    public void gameRestartBackUses()
    {
        game.restartBackUses();
    }

    public void startNewGame()
    {
        game.startNewGame();
    }

    public void gamePoleSelectedEvent(Pole.LOCATION pPole)
    {
        // The same ownership applies as in pregamePoleSelectedEvent: the game's pole routine stops
        // if this object is disabled.
        StartCoroutine(game.poleSelectedEvent(pPole));
    }

    public void gameActivateButtons()
    {
        game.activateButtons();
    }

    public void playAgainGame(bool yes)
    {
        game.playAgainEvent(yes);
    }

    public void gameRestartGame()
    {
        game.restartEvent();
    }

    public void gameExitGame()
    {
        game.exitEvent();
    }


    //Sound section
    public void playBackgroundMusic(int pTrack)
    {
        sound.playBackgroundMusic(pTrack);
    }
}
