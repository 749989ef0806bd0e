/*
 * Logs a user in through Parse on a coroutine and moves on to the pre-game screen. The login
 * button is disabled while the task runs. On failure, both fields are cleared and the button is
 * enabled again. On success, the user is loaded, a session is created, the login view is removed
 * and the pregame starts.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using System.Threading.Tasks;

public class LoginController : MonoBehaviour
{
    public LoginView view;
    public MainModel model;

    ControllersModel controllers;

    void Start()
    {
        controllers = GetComponent<ControllersModel>();
        view.drawLoginInitialState();
    }

    public void loginCheckEvent()
    {
        StartCoroutine(loginCheckEventRoutine());
    }

    public IEnumerator loginCheckEventRoutine()
    {
        view.interactableLogInButton(false);
        // The username is read before the task, so the success path loads the same name that was
        // sent.
        string username = view.getUsername();
        Task loginTask = model.parseLogin(username, view.getPassword());
        yield return new WaitUntil(() => loginTask.IsCompleted);
        if (loginTask.IsCanceled || loginTask.IsFaulted)
        {
            Debug.Log("Error: " + loginTask.Exception);
            view.drawLoginFailedState();
            view.erasePassword();
            view.eraseUsername();
            view.interactableLogInButton(true);
        }
        else
        {
            model.loadUser(username);
            model.parseCreateSession();
            view.eraseLoginView();
            controllers.pregameStart();
        }
    }
}
