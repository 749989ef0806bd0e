/*
 * Drives the in-game HUD. Four buttons and two label/counter pairs are shown or hidden as a group,
 * and the counters' text and the moves colour are written on request. Button clickability is
 * switched in several subsets. Hiding uses SetActive, which removes an element from view, while
 * the disable/activate methods only toggle Button.interactable, so a disabled button stays visible
 * but greyed out. Every method looks up its component with GetComponent at call time, so each
 * referenced object must carry the matching Text or Button.
 */
using UnityEngine;
using UnityEngine.UI;

public class GameView : MonoBehaviour
{
    public GameObject hintButton;
    public GameObject backButton;
    public GameObject exitButton;
    public GameObject restartButton;

    public GameObject movesLabel;
    public GameObject movesCount;
    public GameObject attemptsLabel;
    public GameObject attemptsCount;

    public void drawGameUI()
    {
        hintButton.SetActive(true);
        backButton.SetActive(true);
        exitButton.SetActive(true);
        restartButton.SetActive(true);
        movesLabel.SetActive(true);
        movesCount.SetActive(true);
        attemptsLabel.SetActive(true);
        attemptsCount.SetActive(true);
    }

    public void setMoves(int moves)
    {
        movesCount.GetComponent<Text>().text = moves.ToString();
    }

    /// <summary>
    /// Red when a mistake is flagged and white otherwise; only the moves counter changes colour,
    /// and the attempts counter keeps its colour.
    /// </summary>
    public void changeColorOnError(bool mistakeComitted)
    {
        if (mistakeComitted)
        {
            movesCount.GetComponent<Text>().color = Color.red;
        }
        else
        {
            movesCount.GetComponent<Text>().color = Color.white;
        }
    }

    public void setAttempts(int attempts)
    {
        attemptsCount.GetComponent<Text>().text = attempts.ToString();
    }

    public void disableButtons()
    {
        hintButton.GetComponent<Button>().interactable = false;
        backButton.GetComponent<Button>().interactable = false;
        exitButton.GetComponent<Button>().interactable = false;
        restartButton.GetComponent<Button>().interactable = false;
    }

    /// <summary>
    /// The back button's state is left untouched, so if it was interactable it stays the only
    /// clickable one of the four.
    /// </summary>
    public void disableButtonsOnBack()
    {
        hintButton.GetComponent<Button>().interactable = false;
        exitButton.GetComponent<Button>().interactable = false;
        restartButton.GetComponent<Button>().interactable = false;
    }

    public void activateButtonsOnBack()
    {
        hintButton.GetComponent<Button>().interactable = true;
        exitButton.GetComponent<Button>().interactable = true;
        restartButton.GetComponent<Button>().interactable = true;
    }

    /// <summary>
    /// Hint and exit keep whatever interactable state they already had.
    /// </summary>
    public void gameDisableBackRestart()
    {
        backButton.GetComponent<Button>().interactable = false;
        restartButton.GetComponent<Button>().interactable = false;
    }

    public void activateButtons()
    {
        hintButton.GetComponent<Button>().interactable = true;
        backButton.GetComponent<Button>().interactable = true;
        exitButton.GetComponent<Button>().interactable = true;
        restartButton.GetComponent<Button>().interactable = true;
    }

    public void closeWindow()
    {
        hintButton.SetActive(false);
        backButton.SetActive(false);
        exitButton.SetActive(false);
        restartButton.SetActive(false);
        movesLabel.SetActive(false);
        movesCount.SetActive(false);
        attemptsLabel.SetActive(false);
        attemptsCount.SetActive(false);
    }
}
