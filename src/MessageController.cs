/*
 * Shows text or yes/no messages through MessageView and dispatches each message's close to a
 * numbered action. Each show method registers a listener with its code. hideMessageWindow hides
 * the window, waits 1 s, then acts on the code. Code 0 reactivates the game buttons, 1 starts the
 * test, 2 reports a failed test, 3 a completed test, and 4 and 5 answer play-again yes and no.
 */
using System.Collections;
using UnityEngine;
using UnityEngine.Events;

public class MessageController : MonoBehaviour
{
    public MessageView view;
    public MainModel model;

    ControllersModel controllers;

    // Start is called before the first frame update
    void Start()
    {
        controllers = GetComponent<ControllersModel>();
    }

    public void showMessageTestInstructions()
    {
        view.showMessage(MessageView.MESSAGE_TYPE.LABEL, "Put the selected disc on top of the larger disc");
        view.addActionListener(() => { hideMessageEvent(1); });
    }

    public void showMessageTestFailed()
    {
       view.showMessage(MessageView.MESSAGE_TYPE.LABEL, "Wrong choose \n ¡Try again!");
       view.addActionListener(() => { hideMessageEvent(2); });
    }

    public void showMessageTestCompleted()
    {
        view.showMessage(MessageView.MESSAGE_TYPE.LABEL, "Test completed");
        view.addActionListener(() => { hideMessageEvent(3); });
    }
    public void showMessageHint()
    {
        // The integer overload of Random.Range excludes its maximum, so this gives 1 or 2 with
        // equal odds.
        switch (Random.Range(1,3))
        {
            case 1:
                view.showMessage(MessageView.MESSAGE_TYPE.LABEL, "The top disc moves the most.");
                break;
            case 2:
                view.showMessage(MessageView.MESSAGE_TYPE.LABEL, "Try to free the big disc.");
                break;
            default:
                view.showMessage(MessageView.MESSAGE_TYPE.LABEL, "The top disc moves the most.");
                break;
        }
        
        view.addActionListener(() => { hideMessageEvent(0); });
    }

    public void showMessageGameCompleted()
    {
       view.showMessage(MessageView.MESSAGE_TYPE.YES_NOT, "Play again");
       // Only yes or no answer; a click on the window itself must not run an earlier message's
       // action.
       view.addActionListener(() => { });
       view.addYesButtonsAccionListener(() => { hideMessageEvent(4); });
       view.addNotButtonsAccionListener(() => { hideMessageEvent(5); });
    }
    
    public void hideMessageEvent(int pAction)
    {
        StartCoroutine(hideMessageWindow(pAction));
    }

    /// <summary>
    /// The 1 s wait lets the window finish hiding before the next step. An unknown code only hides
    /// the window.
    /// </summary>
    public IEnumerator hideMessageWindow(int pAction)
    {
        view.hideMessageWindow();
        yield return new WaitForSeconds(1);
        switch (pAction)
        {
            case 0:
                controllers.gameActivateButtons();
                break;
            case 1:
                controllers.puzzleStartTest();
                break;
            case 2:
                controllers.pregameTestFailed();
                break;
            case 3:
                controllers.pregameTestCompleted();
                break;
            case 4:
                controllers.playAgainGame(true);
                break;
            case 5:
                controllers.playAgainGame(false);
                break;
        }

    }
}
