/*
 * Shows, reads and clears a login form built from the landscape (LS) set of objects.
 * drawLoginInitialState reveals the form, drawLoginFailedState adds the failure image on top of
 * it, and eraseLoginView hides everything, that image included. The username and password are read
 * straight from each InputField's text, and the two erase methods blank the fields separately.
 */
using UnityEngine;
using UnityEngine.UI;

public class LoginView : MonoBehaviour
{
    // Componentes de vista L&S o Landscape
    public GameObject usernameInputFieldLS;
    public GameObject passwordInputFieldLS;
    public GameObject titleLabelLS;
    public GameObject LogInButtonLS;
    public GameObject BackgroundImageLS;
    public GameObject LogInFailImageLS;

    // Componentes de vista P o Portrait
    public GameObject UsernameInputFieldP;
    public GameObject PasswordInputFieldP;
    public GameObject TitleLabelP;
    public GameObject LogInButtonP;
    public GameObject BackgroundImageP;
    public GameObject LogInFailImageP;


    /// <summary>
    /// The failure image is left as it was; eraseLoginView is the method that switches it off.
    /// </summary>
    public void drawLoginInitialState()
    {
        usernameInputFieldLS.SetActive(true);
        passwordInputFieldLS.SetActive(true);
        titleLabelLS.SetActive(true);
        LogInButtonLS.SetActive(true);
        BackgroundImageLS.SetActive(true);
    }

    public void drawLoginFailedState()
    {
        LogInFailImageLS.SetActive(true);
    }

    public void interactableLogInButton(bool pInteractable)
    {
        LogInButtonLS.GetComponent<Button>().interactable = pInteractable;       
    }

    public void eraseLoginView() {
        usernameInputFieldLS.SetActive(false);
        passwordInputFieldLS.SetActive(false);
        titleLabelLS.SetActive(false);
        LogInButtonLS.SetActive(false);
        BackgroundImageLS.SetActive(false);
        LogInFailImageLS.SetActive(false);
    }

    public string getUsername()
    {
        return usernameInputFieldLS.GetComponent<InputField>().text;
    }

    public string getPassword()
    {
        return passwordInputFieldLS.GetComponent<InputField>().text;
    }

    /// <summary>
    /// Writes an empty string rather than null, so a later getUsername returns "".
    /// </summary>
    public void eraseUsername()
    {
        usernameInputFieldLS.GetComponent<InputField>().text = string.Empty;
    }

    public void erasePassword()
    {
        passwordInputFieldLS.GetComponent<InputField>().text = string.Empty;
    }
}
