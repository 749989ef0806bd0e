using UnityEngine;
using UnityEngine.UI;

public class ControllerUIs : MonoBehaviour
{


    /// <summary>
    /// uiDefaultCam and uiOverlayCam are declared but never used here.
    /// </summary>
    int uiDefaultCam, uiOverlayCam;
    Canvas canvas;
    // Start is called before the first frame update
    void Start()
    {
        canvas = GetComponent<Canvas>();

    }
    
}
