/*
 * Forwards puzzle actions to PuzzleModel and animation toggles to PuzzleView. The TYPE passed,
 * TEST or GAME, picks which puzzle is built or destroyed. The pole-selection coroutines yield the
 * model's routine, so callers wait until it completes.
 */
using System.Collections;
using UnityEngine;

public class PuzzleController:MonoBehaviour
{
    public PuzzleView view;
    public PuzzleModel model;


    ControllersModel controllers;
    // Start is called before the first frame update
    void Start()
    {
        controllers = GetComponent<ControllersModel>();
    }

    public void buildPregameTest()
    {
        model.newPuzzle(PuzzleModel.TYPE.TEST);
    }

    public void buildGame()
    {
        model.newPuzzle(PuzzleModel.TYPE.GAME);
    }

    public void startTest()
    {
        // The test starts by running a LEFT pole selection on the model.
        StartCoroutine(model.selectPole(Pole.LOCATION.LEFT));
    }

    public PuzzleModel.STATE getPuzzleState()
    {
        return model.State;
    }

    public void testFinished()
    {
        model.destroyPuzzle(PuzzleModel.TYPE.TEST);
    }
    public void attemptFinished()
    {
        model.destroyPuzzle(PuzzleModel.TYPE.GAME);
    }

    public void activateAnimations()
    {
        view.activateAnimations();
    }

    public void deactivateAnimations()
    {
        view.deactivateAnimations();
    }

    public IEnumerator testPoleSelected(Pole.LOCATION pPole)
    {
        // Yielding an IEnumerator in a Unity coroutine runs it as a nested coroutine, so the
        // caller continues only after the selection finishes.
        yield return model.selectPole(pPole);
    }
    public IEnumerator gamePoleSelected(Pole.LOCATION pPole)
    {
        yield return model.selectPole(pPole);
    }
    public IEnumerator makeMovement(Move pMove)
    {
       yield return model.makeMovement(pMove);
    }

    
} 
