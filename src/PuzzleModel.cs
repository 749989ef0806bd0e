using UnityEngine;
using System.Collections;
using System.Collections.Generic;

/// <summary>
/// Holds the three poles and the disc currently lifted out, and routes each pole click to the view
/// and, in the full game, to MainModel.
/// </summary>
public class PuzzleModel : MonoBehaviour
{
    public enum TYPE { ANY, TEST, GAME };
    public enum STATE { ANY, IN_PROGRESS, COMPLETED, FAILED };

    // Referencias necesarias
    public PuzzleView view;
    public MainModel model;

    // Atributos del modelo
    Pole[] poles;
    int poleSelected;
    Disc discOut;
    TYPE type;
    STATE state;


    /******************************/
    /*        GETTERS & SETTERS   */
    /******************************/
    public STATE State
    {
        get { return this.state; }
        set { this.state = value; }
    }


    /******************************/
    /*        PUBLIC FUNCTIONS    */
    /******************************/

    // Procesos de inicializacion
    public void newPuzzle(TYPE pType)
    {
        // 0. Iniciamos algunas variables
        this.type = pType;
        this.poleSelected = -1;
        this.discOut = null;
        this.state = STATE.IN_PROGRESS;
        // Index 0, 1 and 2 match the LEFT, MID and RIGHT locations, since every lookup casts a
        // Pole.LOCATION to an int index.
        this.poles = new Pole[3]; //Las discos se colocan en las torres como una pila tipo LIFO
        poles[0] = new Pole(Pole.LOCATION.LEFT);
        poles[1] = new Pole(Pole.LOCATION.MID);
        poles[2] = new Pole(Pole.LOCATION.RIGHT);

        // 2. Iniciamos los datos y la vista
        if (pType == TYPE.TEST)
        {
            // The practice puzzle puts one disc on each pole; it counts as solved once the medium
            // disc sits on the right pole.
            poles[0].putInDisc(new Disc(Disc.SIZE.MEDIUM, poles[0].Location, Disc.POSITION.BOTTOM));
            poles[1].putInDisc(new Disc(Disc.SIZE.SMALL, poles[1].Location, Disc.POSITION.BOTTOM));
            poles[2].putInDisc(new Disc(Disc.SIZE.LARGE, poles[2].Location, Disc.POSITION.BOTTOM));

            this.view.buildPregameTest();
        }

        else if(pType == TYPE.GAME)
        {
            // Discs must go in largest first, because each putInDisc pushes onto the top of the
            // pole's stack.
            poles[0].putInDisc(new Disc(Disc.SIZE.X_LARGE, poles[0].Location, Disc.POSITION.BOTTOM));
            poles[0].putInDisc(new Disc(Disc.SIZE.LARGE, poles[0].Location, Disc.POSITION.MID_BOT));
            poles[0].putInDisc(new Disc(Disc.SIZE.MEDIUM, poles[0].Location, Disc.POSITION.MID_TOP));
            poles[0].putInDisc(new Disc(Disc.SIZE.SMALL, poles[0].Location, Disc.POSITION.TOP));
            
            this.view.buildGame();
        }
    }

    // Procesos de desinicializacion
    public void destroyPuzzle(TYPE pType)
    {
        // 0. Iniciamos algunas variables
        this.type = TYPE.ANY;
        this.poleSelected = -1;
        this.discOut = null;
        this.state = STATE.ANY;
        this.poles = null;

        //Seleccionar entre hacer el juego o la prueba
        if (pType == TYPE.TEST)
        {
            // 2. Destruimos los datos y la vista
            this.view.destroyPregameTest();
        }

        else
        {
            this.view.destroyGame();
        }
    }

    //Proceso para cuando el se hace click en una torre
    public IEnumerator selectPole(Pole.LOCATION pPole)
    {
        //Desactivamos los polos durante la interaccion con el siguiente codigo
        this.view.desactivatePoles();


        // Si no hay nada fuera, sacamos una disco
        if (discOut == null)
        {
            // Si la torre en cuestion no esta vacia
            if (poles[(int)pPole].getAmountOfDiscs() > 0)
            {
                // A click on an empty pole with nothing lifted does nothing except disable and
                // re-enable the poles.
                discOut = poles[(int)pPole].takeOutDisc();
                view.selectPole(pPole);
                yield return StartCoroutine(view.takeOutDisc(discOut.Size, discOut.Location, discOut.Position));
                // poleSelected is set only after the lift animation has finished.
                poleSelected = (int)pPole;
            }
        }
        //Si se hizo click en la torrre de la cual sacamos la disco
        else if(pPole == discOut.Location)
        {
            yield return StartCoroutine(view.putInDisc(discOut.Size, discOut.Location, discOut.Position));
            view.deselectPole(pPole);
            poles[(int)pPole].putInDisc(discOut);
            this.poleSelected = -1;
            discOut = null;
            if (type == TYPE.TEST)
                this.checkTestState();
            else if (type == TYPE.GAME)
                this.checkGameState();
        }
        //Si no estamos regresando la disco, la movemos
        else
        {
            view.deselectPole(discOut.Location);
            view.selectPole(pPole);
            yield return StartCoroutine(
                view.moveDisc(discOut.Size, discOut.Location, pPole, (Disc.POSITION)poles[(int)pPole].getAmountOfDiscs())
            );
            view.deselectPole(pPole);
            // Size and origin are stored before discOut.Location is overwritten and discOut is
            // cleared.
            int diskId = (int)discOut.Size;
            int location = (int)discOut.Location;
            int pole = (int)pPole;
            discOut.Location = pPole;
            poles[(int)pPole].putInDisc(discOut);
            discOut = null;
            this.poleSelected = -1;
            if (type == TYPE.TEST)
                this.checkTestState();
            else if (type == TYPE.GAME)
            {
                this.checkGameState();
                // The rule check is done after the disc has been placed, so it sees the pole as it
                // now stands.
                model.finishMove(diskId, location, pole, poles[(int)pPole].poleBreakRules(), false);
            }

            this.poleSelected = -1;
        }

        //Activamos los polos nuevamente
        this.view.activatePoles(type);
    }


    /// <summary>
    /// Moves the lifted disc straight to pPole without going through finishMove, then starts a new
    /// move for the user; used by makeMovement.
    /// </summary>
    public IEnumerator selectPoleOnBack(Pole.LOCATION pPole)
    {
        //Desactivamos los polos durante la interaccion con el siguiente codigo
        this.view.desactivatePoles();

        // discOut must already be set, as it is after the selectPole call in makeMovement; if it
        // is null this throws.
        yield return StartCoroutine(view.moveDisc(discOut.Size, discOut.Location, pPole, (Disc.POSITION)poles[(int)pPole].getAmountOfDiscs())
        );
        // The pole the disc was lifted from is the one selectPole selected.
        view.deselectPole(discOut.Location);
        discOut.Location = pPole;
        poles[(int)pPole].putInDisc(discOut);
        discOut = null;

        if (type == TYPE.TEST)
            this.checkTestState();
        else if (type == TYPE.GAME)
            this.checkGameState();

        this.poleSelected = -1;

        model.getUser().startNewMove();

        //Activamos los polos nuevamente
        this.view.activatePoles(type);
    }

    public IEnumerator returnDiscOut()
    {
        if (discOut != null)
        {
            yield return selectPole(discOut.Location);
        }
    }

    /// <summary>
    /// Replays pMove in reverse: it lifts the disc from the move's end pole and drops it on the
    /// start pole.
    /// </summary>
    public IEnumerator makeMovement(Move pMove)
    {
        // Any disc the player left lifted is put back first, so the following selectPole lifts a
        // disc instead of dropping one.
        yield return returnDiscOut();
        yield return selectPole((Pole.LOCATION)pMove.PoleEnd);
        yield return selectPoleOnBack((Pole.LOCATION)pMove.PoleStart);
    }
    //Funcion para revisar si el jugador ya completo el puzzle de test
    public void checkTestState()
    {
        if (this.poles[(int)Pole.LOCATION.RIGHT].poleHasDisc(Disc.SIZE.MEDIUM) == true)
            state = STATE.COMPLETED;
        else
            state = STATE.FAILED;
    }

    public void checkGameState()
    {
        // A win needs all four discs on the right pole, MainModel's approval, and the order small
        // to extra-large, with index 0 read as the first entry of getDiscs.
        if (poles[(int)Pole.LOCATION.RIGHT].getAmountOfDiscs() == 4 && model.validateWin())
        {
            List<Disc> tempList = poles[(int)Pole.LOCATION.RIGHT].getDiscs();
            if(tempList[0].Size == Disc.SIZE.SMALL &&
               tempList[1].Size == Disc.SIZE.MEDIUM &&
               tempList[2].Size == Disc.SIZE.LARGE &&
               tempList[3].Size == Disc.SIZE.X_LARGE)
                state = STATE.COMPLETED;
            else
                state = STATE.IN_PROGRESS;
        }
        else
            state = STATE.IN_PROGRESS;
    }
}
