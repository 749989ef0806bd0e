/*
 * Drives the disc and pole Animators of a four-disc, three-pole puzzle scene in response to calls
 * from other scripts. Each disc operation builds an Animator trigger name by joining an action
 * prefix with pole and slot suffixes, for example "takeOut" + "Left" + "Top". The coroutine
 * variants then wait a fixed time through the shared waitForEnd flag, so a caller that yields on
 * them resumes after the animation. When animations are off, the same operations Play a named
 * resting state directly instead. Build and destroy methods show or hide the scene objects, place
 * discs with init triggers and set each pole's PoleController state.
 */
using System.Collections;
using UnityEngine;

public class PuzzleView : MonoBehaviour 
{
    public GameObject smallDisc;
    public GameObject mediumDisc;
    public GameObject largeDisc;
    public GameObject xLargeDisc;

    public GameObject poles;

    public GameObject leftPole;
    public GameObject midPole;
    public GameObject rightPole;

    public GameObject basis;

    /// <summary>
    /// Filled by Start and null until then, so every disc method called before Start throws a
    /// NullReferenceException.
    /// </summary>
    Animator smallDiscAnimator = null;
    Animator mediumDiscAnimator = null;
    Animator largeDiscAnimator = null;
    Animator xLargeDiscAnimator = null;

    Animator polesAnimator = null;

    /// <summary>
    /// When true, take-out, put-in and move fire transition triggers and wait; when false, they
    /// Play resting states at once and do not wait.
    /// </summary>
    bool animationsActive = false;

    IEnumerator waitFor = null;
    /// <summary>
    /// Only one flag exists, set by waitCounterCoroutine or deactivateAnimations and cleared by
    /// waitSeconds. Overlapping waits therefore share it, and the first timer to finish releases
    /// every waiter.
    /// </summary>
    bool waitForEnd = false;

    /// <summary>
    /// Animator and state name of the most recent animated take-out, put-in or move, for example
    /// smallDiscAnimator and "puzzle_disc_standMidTop". deactivateAnimations uses them to snap that
    /// disc into place.
    /// </summary>
    Animator lastDiscAnimator = null;
    string lastAnimationEndState = null;

    /// <summary>
    /// A trigger is a prefix plus a pole suffix and, except for move, a slot suffix. For example,
    /// INIT + POLE_RIGHT + POSITION_BOTTOM gives "initRightBottom". These strings must match the
    /// parameter names in the disc Animator controllers.
    /// </summary>
    public const string INIT = "init";
    public const string TAKE_OUT = "takeOut";
    public const string PUT_IN = "putIn";
    public const string MOVE = "move";

    /// <summary>
    /// Slot suffixes, also appended to the resting-state names built in putInDisc and moveDisc.
    /// </summary>
    public const string POSITION_BOTTOM = "Bottom";
    public const string POSITION_MID_BOT = "MidBot";
    public const string POSITION_MID_TOP = "MidTop";
    public const string POSITION_TOP = "Top";

    /// <summary>
    /// Pole suffixes, used both in trigger names and in state names such as
    /// "puzzle_disc_standOutLeft".
    /// </summary>
    public const string POLE_LEFT = "Left";
    public const string POLE_MID = "Mid";
    public const string POLE_RIGHT = "Right";

    /// <summary>
    /// Caches the four disc Animators and the poles Animator, and starts with animations on and no
    /// pending wait.
    /// </summary>
    void Start()
    {
        smallDiscAnimator = smallDisc.GetComponent<Animator>();
        mediumDiscAnimator = mediumDisc.GetComponent<Animator>();
        largeDiscAnimator = largeDisc.GetComponent<Animator>();
        xLargeDiscAnimator = xLargeDisc.GetComponent<Animator>();

        polesAnimator = poles.GetComponent<Animator>();
        animationsActive = true;
        waitForEnd = false;
    }

    /// <summary>
    /// Starts a timer, then suspends until waitForEnd becomes true and clears it so the next wait
    /// starts from false. If the flag is already true, this resumes on the first check without
    /// waiting for its own timer.
    /// </summary>
    IEnumerator waitSeconds(float pTime)
    {
        StartCoroutine(waitCounterCoroutine(pTime));
        yield return new WaitUntil(() => waitForEnd);
        waitForEnd = false;
    }

    /// <summary>
    /// Only starts a timer that sets waitForEnd; nothing waits on it here. Until some waitSeconds
    /// clears the flag, a later wait can end at once.
    /// </summary>
    public void startWaitCounter(float pTime)
    {
        StartCoroutine(waitCounterCoroutine(pTime));
    }

    /// <summary>
    /// WaitForSeconds counts scaled time, so Time.timeScale stretches or shrinks every wait in this
    /// class.
    /// </summary>
    IEnumerator waitCounterCoroutine(float pTime)
    {
        yield return new WaitForSeconds(pTime);
        waitForEnd = true;
    }

    /// <summary>
    /// Clears waitForEnd as well, because deactivateAnimations leaves it true and would otherwise
    /// end the next animated wait immediately.
    /// </summary>
    public void activateAnimations()
    {
        animationsActive = true;
        waitForEnd = false;
    }

    public void deactivateAnimations()
    {
        animationsActive = false;
        // The last triggered animation jumps straight to its end state, so a disc caught
        // mid-flight lands where the model already thinks it is. Before any takeOutDisc,
        // putInDisc or moveDisc with animations on, lastDiscAnimator is still null and no disc
        // needs to jump.
        if (lastDiscAnimator != null)
        {
            lastDiscAnimator.Play(lastAnimationEndState);
        }
        // Setting the flag lets any coroutine currently suspended in waitSeconds resume on its
        // next check instead of waiting out its timer.
        waitForEnd = true;
    }

    /// <summary>
    /// Places a disc by firing an init trigger at once, whether or not animations are active and
    /// without any wait. It does not touch lastDiscAnimator, so deactivateAnimations never snaps a
    /// disc placed this way.
    /// </summary>
    public void initDisc(Disc.SIZE pDisc, Pole.LOCATION pPole, Disc.POSITION pPosition)
    {
        string trigger = INIT;
        switch(pPole)
        {
            case Pole.LOCATION.LEFT:
                trigger += POLE_LEFT; break;
            case Pole.LOCATION.MID:
                trigger += POLE_MID; break;
            case Pole.LOCATION.RIGHT:
                trigger += POLE_RIGHT; break;
            // A pole or slot value outside the listed cases adds "Void", for example
            // "initLeftVoid"; that name only works if the controller defines it.
            default:
                trigger += "Void"; break;
        }

        switch (pPosition)
        {
            case Disc.POSITION.BOTTOM:
                trigger += POSITION_BOTTOM; break;
            case Disc.POSITION.MID_BOT:
                trigger += POSITION_MID_BOT; break;
            case Disc.POSITION.MID_TOP:
                trigger += POSITION_MID_TOP; break;
            case Disc.POSITION.TOP:
                trigger += POSITION_TOP; break;
            default :
                trigger += "Void"; break;
        }

        // There is no default case: an unlisted size sets no trigger at all.
        switch(pDisc)
        {
            case Disc.SIZE.SMALL:
                smallDiscAnimator.SetTrigger(trigger); break;
            case Disc.SIZE.MEDIUM:
                mediumDiscAnimator.SetTrigger(trigger); break;
            case Disc.SIZE.LARGE:
                largeDiscAnimator.SetTrigger(trigger); break;
            case Disc.SIZE.X_LARGE:
                xLargeDiscAnimator.SetTrigger(trigger); break;
        }
    }

    /// <summary>
    /// Lifts a disc off a pole. With animations on, it fires a trigger such as "takeOutMidBottom",
    /// records "puzzle_disc_standOutMid" as the end state and waits 1 s. With animations off, it
    /// Plays that state and finishes without yielding. Callers must run it with StartCoroutine for
    /// either branch to execute.
    /// </summary>
    public IEnumerator takeOutDisc(Disc.SIZE pDisc, Pole.LOCATION pPole, Disc.POSITION pPosition)
    {
        if (animationsActive)
        {
            string trigger = TAKE_OUT;
            // The end state holds only the pole, not the slot. For an unlisted pole, it stays
            // "puzzle_disc_standOut" while the trigger gets "Void".
            lastAnimationEndState = "puzzle_disc_standOut";
            switch (pPole)
            {
                case Pole.LOCATION.LEFT:
                    lastAnimationEndState += POLE_LEFT;
                    trigger += POLE_LEFT; break;
                case Pole.LOCATION.MID:
                    lastAnimationEndState += POLE_MID;
                    trigger += POLE_MID; break;
                case Pole.LOCATION.RIGHT:
                    lastAnimationEndState += POLE_RIGHT;
                    trigger += POLE_RIGHT; break;
                default:
                    trigger += "Void"; break;
            }

            switch (pPosition)
            {
                case Disc.POSITION.BOTTOM:
                    trigger += POSITION_BOTTOM; break;
                case Disc.POSITION.MID_BOT:
                    trigger += POSITION_MID_BOT; break;
                case Disc.POSITION.MID_TOP:
                    trigger += POSITION_MID_TOP; break;
                case Disc.POSITION.TOP:
                    trigger += POSITION_TOP; break;
                default:
                    trigger += "Void"; break;
            }

            switch (pDisc)
            {
                case Disc.SIZE.SMALL:
                    lastDiscAnimator = smallDiscAnimator;
                    smallDiscAnimator.SetTrigger(trigger); break;
                case Disc.SIZE.MEDIUM:
                    lastDiscAnimator = mediumDiscAnimator;
                    mediumDiscAnimator.SetTrigger(trigger); break;
                case Disc.SIZE.LARGE:
                    lastDiscAnimator = largeDiscAnimator;
                    largeDiscAnimator.SetTrigger(trigger); break;
                case Disc.SIZE.X_LARGE:
                    lastDiscAnimator = xLargeDiscAnimator;
                    xLargeDiscAnimator.SetTrigger(trigger); break;
            }
            // The wait is a fixed 1 s, not the clip length. deactivateAnimations can cut it short.
            yield return StartCoroutine(waitSeconds(1));
        }
        else
        {
            // Despite the variable name, this is a state name passed to Play. The slot is ignored
            // because the lifted resting state depends only on the pole.
            string trigger = "puzzle_disc_standOut";
            switch (pPole)
            {
                case Pole.LOCATION.LEFT:
                    trigger += POLE_LEFT; break;
                case Pole.LOCATION.MID:
                    trigger += POLE_MID; break;
                case Pole.LOCATION.RIGHT:
                    trigger += POLE_RIGHT; break;
                default:
                    trigger += "Void"; break;
            }

            switch (pDisc)
            {
                case Disc.SIZE.SMALL:
                    smallDiscAnimator.Play(trigger); break;
                case Disc.SIZE.MEDIUM:
                    mediumDiscAnimator.Play(trigger); break;
                case Disc.SIZE.LARGE:
                    largeDiscAnimator.Play(trigger); break;
                case Disc.SIZE.X_LARGE:
                    xLargeDiscAnimator.Play(trigger); break;
            }
        }
    }

    /// <summary>
    /// Lowers a disc onto a pole slot. With animations on, it fires, for example, "putInRightTop",
    /// records "puzzle_disc_standRightTop" and waits 1 s. With animations off, it Plays that
    /// resting state directly.
    /// </summary>
    public IEnumerator putInDisc(Disc.SIZE pDisc, Pole.LOCATION pDestinyPole, Disc.POSITION pDestinyPosition)
    {
        if (animationsActive)
        {
            string trigger = PUT_IN;
            lastAnimationEndState = "puzzle_disc_stand";
            switch (pDestinyPole)
            {
                case Pole.LOCATION.LEFT:
                    lastAnimationEndState += POLE_LEFT;
                    trigger += POLE_LEFT; break;
                case Pole.LOCATION.MID:
                    lastAnimationEndState += POLE_MID;
                    trigger += POLE_MID; break;
                case Pole.LOCATION.RIGHT:
                    lastAnimationEndState += POLE_RIGHT;
                    trigger += POLE_RIGHT; break;
                default:
                    trigger += "Void"; break;
            }

            // The slot is appended to both strings, so trigger and end state always name the same
            // destination.
            switch (pDestinyPosition)
            {
                case Disc.POSITION.BOTTOM:
                    lastAnimationEndState += POSITION_BOTTOM;
                    trigger += POSITION_BOTTOM; break;
                case Disc.POSITION.MID_BOT:
                    lastAnimationEndState += POSITION_MID_BOT;
                    trigger += POSITION_MID_BOT; break;
                case Disc.POSITION.MID_TOP:
                    lastAnimationEndState += POSITION_MID_TOP;
                    trigger += POSITION_MID_TOP; break;
                case Disc.POSITION.TOP:
                    lastAnimationEndState += POSITION_TOP;
                    trigger += POSITION_TOP; break;
                default:
                    trigger += "Void"; break;
            }

            switch (pDisc)
            {
                case Disc.SIZE.SMALL:
                    lastDiscAnimator = smallDiscAnimator;
                    smallDiscAnimator.SetTrigger(trigger); break;
                case Disc.SIZE.MEDIUM:
                    lastDiscAnimator = mediumDiscAnimator;
                    mediumDiscAnimator.SetTrigger(trigger); break;
                case Disc.SIZE.LARGE:
                    lastDiscAnimator = largeDiscAnimator;
                    largeDiscAnimator.SetTrigger(trigger); break;
                case Disc.SIZE.X_LARGE:
                    lastDiscAnimator = xLargeDiscAnimator;
                    xLargeDiscAnimator.SetTrigger(trigger); break;
            }
            yield return StartCoroutine(waitSeconds(1));
        }
        else
        {
            // The name matches the one stored in lastAnimationEndState by the animated branch, so
            // both paths leave the disc in the same Animator state.
            string trigger = "puzzle_disc_stand";
            switch (pDestinyPole)
            {
                case Pole.LOCATION.LEFT:
                    trigger += POLE_LEFT; break;
                case Pole.LOCATION.MID:
                    trigger += POLE_MID;  break;
                case Pole.LOCATION.RIGHT:
                    trigger += POLE_RIGHT; break;
                default:
                    trigger += "Void"; break;
            }

            switch (pDestinyPosition)
            {
                case Disc.POSITION.BOTTOM:
                    trigger += POSITION_BOTTOM; break;
                case Disc.POSITION.MID_BOT:
                    trigger += POSITION_MID_BOT; break;
                case Disc.POSITION.MID_TOP:
                    trigger += POSITION_MID_TOP; break;
                case Disc.POSITION.TOP:
                    trigger += POSITION_TOP; break;
                default:
                    trigger += "Void"; break;
            }

            switch (pDisc)
            {
                case Disc.SIZE.SMALL:
                    smallDiscAnimator.Play(trigger); break;
                case Disc.SIZE.MEDIUM:
                    mediumDiscAnimator.Play(trigger); break;
                case Disc.SIZE.LARGE:
                    largeDiscAnimator.Play(trigger); break;
                case Disc.SIZE.X_LARGE:
                    xLargeDiscAnimator.Play(trigger); break;
            }
        }
    }

    /// <summary>
    /// Carries a lifted disc from one pole to another and then lowers it. The move trigger names
    /// origin and destination but no slot, for example "moveLeftRight". The slot only reaches the
    /// Animator through the putInDisc call at the end.
    /// </summary>
    public IEnumerator moveDisc(Disc.SIZE pDisc, Pole.LOCATION pOriginPole,
                                Pole.LOCATION pDestinyPole, Disc.POSITION pDestinyPosition)
    {
        if (animationsActive)
        {
            string trigger = MOVE;
            // The end state is the put-in resting state at the destination, for example
            // "puzzle_disc_standRightBottom". This lets a deactivation during the move snap the
            // disc straight to where it will finally rest.
            lastAnimationEndState = "puzzle_disc_stand";
            switch (pOriginPole)
            {
                case Pole.LOCATION.LEFT:
                    trigger += POLE_LEFT; break;
                case Pole.LOCATION.MID:
                    trigger += POLE_MID; break;
                case Pole.LOCATION.RIGHT:
                    trigger += POLE_RIGHT; break;
                default:
                    trigger += "Void"; break;
            }

            switch (pDestinyPole)
            {
                case Pole.LOCATION.LEFT:
                    lastAnimationEndState += POLE_LEFT;
                    trigger += POLE_LEFT; break;
                case Pole.LOCATION.MID:
                    lastAnimationEndState += POLE_MID;
                    trigger += POLE_MID; break;
                case Pole.LOCATION.RIGHT:
                    lastAnimationEndState += POLE_RIGHT;
                    trigger += POLE_RIGHT; break;
                default:
                    trigger += "Void"; break;
            }

            // This switch has no default case. An unlisted slot leaves the end state as the prefix
            // plus pole only, for example "puzzle_disc_standLeft".
            switch (pDestinyPosition)
            {
                case Disc.POSITION.BOTTOM:
                    lastAnimationEndState += POSITION_BOTTOM; break;
                case Disc.POSITION.MID_BOT:
                    lastAnimationEndState += POSITION_MID_BOT; break;
                case Disc.POSITION.MID_TOP:
                    lastAnimationEndState += POSITION_MID_TOP; break;
                case Disc.POSITION.TOP:
                    lastAnimationEndState += POSITION_TOP; break;
            }

            switch (pDisc)
            {
                case Disc.SIZE.SMALL:
                    lastDiscAnimator = smallDiscAnimator;
                    smallDiscAnimator.SetTrigger(trigger); break;
                case Disc.SIZE.MEDIUM:
                    lastDiscAnimator = mediumDiscAnimator;
                    mediumDiscAnimator.SetTrigger(trigger); break;
                case Disc.SIZE.LARGE:
                    lastDiscAnimator = largeDiscAnimator;
                    largeDiscAnimator.SetTrigger(trigger); break;
                case Disc.SIZE.X_LARGE:
                    lastDiscAnimator = xLargeDiscAnimator;
                    xLargeDiscAnimator.SetTrigger(trigger); break;
            }
            float waitTime = 0.5f; // aumenta para 1.45 quando for < -> >, >-> < ou vice-versa
            // Only Left-to-Right and Right-to-Left get the longer wait. Every other pair, such as
            // Left to Mid or Mid to Right, keeps 0.5 s.
            if(((pOriginPole == Pole.LOCATION.LEFT && pDestinyPole == Pole.LOCATION.RIGHT)||
                (pOriginPole == Pole.LOCATION.RIGHT && pDestinyPole == Pole.LOCATION.LEFT)))
            {
                waitTime = 1.45f;
            }

           
            yield return StartCoroutine(waitSeconds(waitTime));
        }
        // This runs whether or not animations are active. With animations off, a move reduces to
        // putInDisc's direct Play of the resting state. With animations on, a Right-to-Left move
        // takes 1.45 s plus 1 s. putInDisc then rewrites lastAnimationEndState with the same
        // value.
        yield return StartCoroutine(putInDisc(pDisc, pDestinyPole, pDestinyPosition));
    }

    /// <summary>
    /// Sends one disc back to its start by calling ResetTrigger on every parameter name in its
    /// controller, then setting "restart". It leaves lastDiscAnimator and any pending wait
    /// unchanged, and an unlisted size does nothing.
    /// </summary>
    public void restartDisc(Disc.SIZE pDisc)
    {
        switch (pDisc)
        {
            case Disc.SIZE.SMALL:
                // Triggers are cleared before "restart" is set, so "restart" survives.
                for(int i = 0; i < smallDiscAnimator.parameters.Length; ++i)
                {
                    smallDiscAnimator.ResetTrigger(smallDiscAnimator.GetParameter(i).name);
                }
                smallDiscAnimator.SetTrigger("restart"); break;
            case Disc.SIZE.MEDIUM:
                for (int i = 0; i < mediumDiscAnimator.parameters.Length; ++i)
                {
                    mediumDiscAnimator.ResetTrigger(mediumDiscAnimator.GetParameter(i).name);
                }
                mediumDiscAnimator.SetTrigger("restart");
                break;
            case Disc.SIZE.LARGE:
                for (int i = 0; i < largeDiscAnimator.parameters.Length; ++i)
                {
                    largeDiscAnimator.ResetTrigger(largeDiscAnimator.GetParameter(i).name);
                }
                largeDiscAnimator.SetTrigger("restart");
                break;
            case Disc.SIZE.X_LARGE:
                for (int i = 0; i < xLargeDiscAnimator.parameters.Length; ++i)
                {
                    xLargeDiscAnimator.ResetTrigger(xLargeDiscAnimator.GetParameter(i).name);
                }
                xLargeDiscAnimator.SetTrigger("restart");
                break;
        }
    }

    /// <summary>
    /// Leaves exactly one of the three pole bools true, so selecting a pole also deselects the
    /// other two. An unlisted location clears all three.
    /// </summary>
    public void selectPole(Pole.LOCATION pPole)
    {
        switch(pPole)
        {
            case Pole.LOCATION.LEFT:
                polesAnimator.SetBool("leftPole", true);
                polesAnimator.SetBool("midPole", false);
                polesAnimator.SetBool("rightPole", false);
                break;
            case Pole.LOCATION.MID:
                polesAnimator.SetBool("midPole", true);
                polesAnimator.SetBool("leftPole", false);
                polesAnimator.SetBool("rightPole", false);
                break;
            case Pole.LOCATION.RIGHT:
                polesAnimator.SetBool("rightPole", true);
                polesAnimator.SetBool("leftPole", false);
                polesAnimator.SetBool("midPole", false);
                break;
            default:
                polesAnimator.SetBool("rightPole", false);
                polesAnimator.SetBool("leftPole", false);
                polesAnimator.SetBool("midPole", false);
                break;
        }
    }

    /// <summary>
    /// Clears only the named pole's bool and leaves the other two as they were; an unlisted
    /// location changes nothing.
    /// </summary>
    public void deselectPole(Pole.LOCATION pPole)
    {
        switch(pPole)
        {
            case Pole.LOCATION.LEFT:
                polesAnimator.SetBool("leftPole", false);
                break;
            case Pole.LOCATION.MID:
                polesAnimator.SetBool("midPole", false);
                break;
            case Pole.LOCATION.RIGHT:
                polesAnimator.SetBool("rightPole", false);
                break;
            default:
                break;
        }
    }

    /// <summary>
    /// Fires only the "restart" trigger; the leftPole, midPole and rightPole bools keep whatever
    /// selectPole last set.
    /// </summary>
    public void restartPoles()
    {
        polesAnimator.SetTrigger("restart");
    }


    /// <summary>
    /// Sets up a three-disc layout with the x-large disc left hidden. Each disc sits at the bottom
    /// slot of its own pole: small on Mid, medium on Left and large on Right.
    /// </summary>
    public void buildPregameTest()
    {
        basis.SetActive(true);
        smallDisc.SetActive(true);
        mediumDisc.SetActive(true);
        largeDisc.SetActive(true);
        leftPole.SetActive(true);
        midPole.SetActive(true);
        rightPole.SetActive(true);
        // The init triggers are set after SetActive(true), so the disc Animators are on active
        // objects when they receive them.
        initDisc(Disc.SIZE.SMALL, Pole.LOCATION.MID, Disc.POSITION.BOTTOM);
        initDisc(Disc.SIZE.MEDIUM, Pole.LOCATION.LEFT, Disc.POSITION.BOTTOM);
        initDisc(Disc.SIZE.LARGE, Pole.LOCATION.RIGHT, Disc.POSITION.BOTTOM);

        // All three poles get the TEST puzzle type; destroyPregameTest sets them back to ANY.
        leftPole.GetComponent<PoleController>().State = PuzzleModel.TYPE.TEST;
        rightPole.GetComponent<PoleController>().State = PuzzleModel.TYPE.TEST;
        midPole.GetComponent<PoleController>().State = PuzzleModel.TYPE.TEST;
    }

    /// <summary>
    /// Undoes buildPregameTest. The restart triggers are set while the discs and poles are still
    /// active, and the objects are hidden afterwards. It touches only the three discs that
    /// buildPregameTest shows.
    /// </summary>
    public void destroyPregameTest()
    {
        restartDisc(Disc.SIZE.SMALL);
        restartDisc(Disc.SIZE.MEDIUM);
        restartDisc(Disc.SIZE.LARGE);
        restartPoles();
        basis.SetActive(false);
        leftPole.SetActive(false);
        midPole.SetActive(false);
        rightPole.SetActive(false);
        smallDisc.SetActive(false);
        mediumDisc.SetActive(false);
        largeDisc.SetActive(false);

        leftPole.GetComponent<PoleController>().State = PuzzleModel.TYPE.ANY;
        rightPole.GetComponent<PoleController>().State = PuzzleModel.TYPE.ANY;
        midPole.GetComponent<PoleController>().State = PuzzleModel.TYPE.ANY;
    }

    /// <summary>
    /// Shows all four discs and stacks them on the left pole, largest at the bottom: X_LARGE at
    /// BOTTOM, LARGE at MID_BOT, MEDIUM at MID_TOP and SMALL at TOP. All three poles get the GAME
    /// puzzle type.
    /// </summary>
    public void buildGame()
    {
        basis.SetActive(true);
        smallDisc.SetActive(true);
        mediumDisc.SetActive(true);
        largeDisc.SetActive(true);
        xLargeDisc.SetActive(true);
        leftPole.SetActive(true);
        midPole.SetActive(true);
        rightPole.SetActive(true);
        initDisc(Disc.SIZE.SMALL, Pole.LOCATION.LEFT, Disc.POSITION.TOP);
        initDisc(Disc.SIZE.MEDIUM, Pole.LOCATION.LEFT, Disc.POSITION.MID_TOP);
        initDisc(Disc.SIZE.LARGE, Pole.LOCATION.LEFT, Disc.POSITION.MID_BOT);
        initDisc(Disc.SIZE.X_LARGE, Pole.LOCATION.LEFT, Disc.POSITION.BOTTOM);

        leftPole.GetComponent<PoleController>().State = PuzzleModel.TYPE.GAME;
        rightPole.GetComponent<PoleController>().State = PuzzleModel.TYPE.GAME;
        midPole.GetComponent<PoleController>().State = PuzzleModel.TYPE.GAME;
    }

    /// <summary>
    /// Undoes buildGame in the same order as destroyPregameTest: restart triggers first, then
    /// hiding, then setting the poles back to ANY. It includes the x-large disc.
    /// </summary>
    public void destroyGame()
    {
        restartDisc(Disc.SIZE.SMALL);
        restartDisc(Disc.SIZE.MEDIUM);
        restartDisc(Disc.SIZE.LARGE);
        restartDisc(Disc.SIZE.X_LARGE);
        restartPoles();
        basis.SetActive(false);
        leftPole.SetActive(false);
        midPole.SetActive(false);
        rightPole.SetActive(false);
        smallDisc.SetActive(false);
        mediumDisc.SetActive(false);
        largeDisc.SetActive(false);
        xLargeDisc.SetActive(false);

        leftPole.GetComponent<PoleController>().State = PuzzleModel.TYPE.ANY;
        rightPole.GetComponent<PoleController>().State = PuzzleModel.TYPE.ANY;
        midPole.GetComponent<PoleController>().State = PuzzleModel.TYPE.ANY;
    }

    /// <summary>
    /// Sets the same ANY type the destroy methods use, but leaves objects visible and Animators
    /// untouched.
    /// </summary>
    public void desactivatePoles()
    {
        leftPole.GetComponent<PoleController>().State = PuzzleModel.TYPE.ANY;
        rightPole.GetComponent<PoleController>().State = PuzzleModel.TYPE.ANY;
        midPole.GetComponent<PoleController>().State = PuzzleModel.TYPE.ANY;
    }

    /// <summary>
    /// Gives all three poles the same puzzle type; no pole can be set on its own through this
    /// class.
    /// </summary>
    public void activatePoles(PuzzleModel.TYPE pPuzzleType)
    {
        leftPole.GetComponent<PoleController>().State = pPuzzleType;
        rightPole.GetComponent<PoleController>().State = pPuzzleType;
        midPole.GetComponent<PoleController>().State = pPuzzleType;
    }
}
