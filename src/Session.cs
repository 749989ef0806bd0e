/*
 * Holds one play session: device details, start and end times, the attempt in progress and a list
 * of closed attempts. Each closing event (finishAttempt, exitPressed, restartPressed) marks the
 * current attempt. saveAttempt then adds a new Attempt built from it to the list. The current
 * attempt itself stays in place until startNewAttempt replaces it.
 */
using System;
using System.Collections;
using UnityEngine;

public class Session
{
    private DateTime startDate;
    private DateTime endDate;
    private ArrayList attempts;
    private string deviceType;
    private string deviceModel;
    private Attempt current;

    public Session()
    {
        DeviceType = SystemInfo.deviceType.ToString();
        DeviceModel = SystemInfo.deviceModel;

        startDate = System.DateTime.Now;
        // MinValue remains until endSession or User.updateSessionTime sets a real end time.
        endDate = DateTime.MinValue;

        Attempts = new ArrayList();
    }

    public DateTime StartDate
    {
        get
        {
            return startDate;
        }
        set
        {
            startDate = value;
        }
    }

    public DateTime EndDate
    {
        get
        {
            return endDate;
        }
        set
        {
            endDate = value;
        }
    }

    public ArrayList Attempts
    {
        get
        {
            return attempts;
        }
        set
        {
            attempts = value;
        }
    }
    public string DeviceType
    {
        get
        {
            return deviceType;
        }
        set
        {
            deviceType = value;
        }
    }

    public string DeviceModel
    {
        get
        {
            return deviceModel;
        }
        set
        {
            deviceModel = value;
        }
    }

    public Attempt currentAttempt
    {
        get
        {
            return current;
        }
        set
        {
            current = value;
        }
    }

    public void endSession()
    {
        endDate = DateTime.Now;
        // The running attempt is finished as not won but, unlike in finishAttempt, it is not added
        // to Attempts.
        if (current != null) {
            current.finish(false);
        }
        
    }

    public void startNewAttempt()
    {
        current = new Attempt();
    }

    public void finishAttempt(bool win)
    {

        if (current != null)
        {
            current.finish(win);
            saveAttempt();
        }
    }


    public void saveAttempt()
    {
        if (current != null)
        {
            // The stored entry is a new Attempt built from the current one's dates, moves, real
            // moves and flags.
            Attempt tempAttempt = new Attempt(current.StartDate, current.EndDate, current.Moves, current.RealMoves, current.PlayAgain, current.AttemptWon);
            if(tempAttempt.Moves.Count > 0)
            {
                Move tempMove = (Move)tempAttempt.Moves[tempAttempt.Moves.Count - 1];
                // The entry's last move is finished again with the restart flag set to true,
                // reusing that move's disc and poles, before the entry is stored.
                tempAttempt.finishMove(tempMove.Disc, tempMove.PoleStart, tempMove.PoleEnd, tempMove.RuleBreak, true);
            }
            attempts.Add(tempAttempt);
        }
    }

    public void startNewMove()
    {
        if (current != null)
        {
            current.startNewMove();
        }
    }

    public void finishMove(int pDisc, int pPoleStart, int pPoleEnd, bool ruleBroken, bool restart)
    {
        if (current != null)
        {
            current.finishMove(pDisc, pPoleStart, pPoleEnd, ruleBroken, restart);
        }
    }

    public Move currentMove()
    {
        if (current != null)
        {
            return current.Current;
        }

        return null;
    }

    internal void setAttemptWin(bool win)
    {
        if (current != null)
        {
            current.AttemptWon = win;
        }

    }

    public Move backPressed()
    {
        if (current != null)
        {
            return current.backPressed();
        }
        return null;
    }

    public void hintPressed()
    {
        if (current != null)
        {
            current.hintPressed();
        }
    }

    public void exitPressed()
    {
        if (current != null)
        {
            current.exitPressed();
            saveAttempt();
        }
    }

    public void restartPressed()
    {
        if (current != null)
        {
            current.restartPressed();
            // The end time is stamped here so the stored entry's dates cover the attempt up to the
            // restart.
            current.EndDate = DateTime.Now;
            saveAttempt();
        }
        
    }

    public int getAttemptsCount()
    {
        return attempts.Count;
    }

    public int getMovesCount()
    {
        if (current != null)
        {
            return current.getMovesCount();
        }

        return 0;
    }

    public bool validateWin()
    {
        // Unlike the other members, this does not check for a missing attempt.
        // MainModel.validateWin catches anything raised here and returns false.
        return currentAttempt.validateWin();
    }
}
