/*
 * Handles a click on one pole. What happens depends on State: TEST sends the pole to the pregame
 * flow, GAME turns animations on and sends it to the game flow, and any other state ignores the
 * click.
 */
using UnityEngine;

public class PoleController : MonoBehaviour
{
    public ControllersModel controllers;
    public Pole.LOCATION pole;
    public ParticleSystem particle;

    PuzzleModel.TYPE state;
    bool selected;

    bool clicked;

    // Start is called before the first frame update
    void Start()
    {
        clicked = false;
    }

    public PuzzleModel.TYPE State
    {
        get
        {
            return state;
        }

        set
        {
            state = value;
        }
    }

    public bool Selected
    {
        get
        {
            return selected;
        }

        set
        {
            selected = value;
        }
    }

    private void OnMouseDown()
    {
        // Each handled click first plays the particle waves at the cursor.
        if (state == PuzzleModel.TYPE.TEST)
        {
            particleClickWaves();
            controllers.pregamePoleSelectedEvent(pole);
        }
        else if (state == PuzzleModel.TYPE.GAME)
        {
            particleClickWaves();
            // Turns animations back on, since a repeated back press in GameController turns them
            // off.
            controllers.activateAnimations();
            controllers.gamePoleSelectedEvent(pole);
        }
    }
    public void particleClickWaves()
    {
        // If the ray hits nothing, the particle keeps its last position but still plays.
        Ray ray = Camera.main.ScreenPointToRay(Input.mousePosition);
        if (Physics.Raycast(ray))
        {
            particle.transform.position = ray.GetPoint(1f);
        }
        particle.Play();
    }
}
