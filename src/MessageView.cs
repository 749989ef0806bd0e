/*
 * Pops up a modal message. The window and a backdrop screen are shown, the text goes into the
 * window's first child, and animator triggers play the deploy and hide animations. Showing and
 * hiding each run as a coroutine that waits one second before the yes/no buttons appear or before
 * the objects are switched off.
 */
using System.Collections;
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.Events;

public class MessageView : MonoBehaviour
{
    public enum MESSAGE_TYPE { LABEL, YES_NOT };

    public GameObject screen;
    public GameObject window;
    public GameObject yesButton;
    public GameObject notButton;
    Animator windowAnimator;


    private void Start()
    {
        // Cached once here, so showMessage or hideMessageWindow called before Start has run would
        // find the animator unset.
        windowAnimator = window.GetComponent<Animator>();
    }
    public void showMessage(MESSAGE_TYPE pMessageType, string pMessage)
    {
        StartCoroutine(showMessageRoutine(pMessageType, pMessage));
    }

    public IEnumerator showMessageRoutine(MESSAGE_TYPE pMessageType, string pMessage)
    {
        window.SetActive(true);
        screen.SetActive(true);
        window.transform.GetChild(0).GetComponent<Text>().text = pMessage;
        windowAnimator.SetTrigger("deploy");

        yield return new WaitForSeconds(1f);

        if (pMessageType == MESSAGE_TYPE.YES_NOT)
        {
            yesButton.SetActive(true);
            notButton.SetActive(true);
        }
    }

    public void hideMessageWindow()
    {
        StartCoroutine(hideMessageRoutine());
    }

    public IEnumerator hideMessageRoutine()
    {
        windowAnimator.SetTrigger("hide");

        yield return new WaitForSeconds(1f);

        screen.SetActive(false);
        window.SetActive(false);
        yesButton.SetActive(false);
        notButton.SetActive(false);

    }

    /// <summary>
    /// Clearing first keeps a single runtime listener on the click, so repeated calls replace the
    /// action instead of stacking it. The yes and no setters below work the same way.
    /// </summary>
    public void addActionListener(UnityAction pAction)
    {
        window.GetComponent<Button>().onClick.RemoveAllListeners();
        window.GetComponent<Button>().onClick.AddListener(pAction);
    }

    public void addYesButtonsAccionListener(UnityAction pAction)
    {
        yesButton.GetComponent<Button>().onClick.RemoveAllListeners();
        yesButton.GetComponent<Button>().onClick.AddListener(pAction);
    }

    public void addNotButtonsAccionListener(UnityAction pAction)
    {
        notButton.GetComponent<Button>().onClick.RemoveAllListeners();
        notButton.GetComponent<Button>().onClick.AddListener(pAction);
    }
}
