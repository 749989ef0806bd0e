/*
 * Records one play attempt: its start and end times, win and play-again flags, and the moves made.
 * Two collections hold the moves. The moves log also keeps back, hint and restart entries. The
 * realMoves stack keeps only moves registered through finishMove, and backPressed pops from it.
 * current is the move being filled in; finishMove copies it into the log and stack and then starts
 * a fresh one. Most counts and the average read the log, while validateWin and the shown-move
 * counts read the stack.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;

public class Attempt {

    private DateTime startDate;
    private DateTime endDate;
    private bool playAgain;
    private bool attemptWon;
    private ArrayList moves;
    private Stack<Move> realMoves;
    private Move current;
    private bool finished;

    public Attempt(bool pPlayAgain)
    {
        this.endDate = DateTime.Now;
        this.startDate = DateTime.Now;
        this.moves = new ArrayList();
        this.realMoves = new Stack<Move>();
        this.playAgain = pPlayAgain;
        this.attemptWon = false;
        startNewMove();
    }

    public Attempt()
    {
        this.endDate = DateTime.Now;
        this.startDate = DateTime.Now;
        this.moves = new ArrayList();
        this.realMoves = new Stack<Move>();
        this.playAgain = false;
        this.attemptWon = false;
        startNewMove();
    }

    /// <summary>
    /// Stores the given ArrayList and stack themselves, so later moves are added to the caller's
    /// collections.
    /// </summary>
    public Attempt(DateTime pStartDate, DateTime pEndDate, ArrayList pMoves, Stack<Move> pRealMoves, bool pPlayAgain,
        bool pAttemptWon)
    {
        this.startDate = pStartDate;
        this.EndDate = pEndDate;
        this.Moves = pMoves;
        this.realMoves = pRealMoves;
        this.playAgain = pPlayAgain;
        this.attemptWon = pAttemptWon;
        startNewMove();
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

    public bool PlayAgain
    {
        get
        {
            return playAgain;
        }

        set
        {
            playAgain = value;
        }
    }

    public bool AttemptWon
    {
        get
        {
            return attemptWon;
        }

        set
        {
            attemptWon = value;
        }
    }

   

    public ArrayList Moves
    {
        get
        {
            return moves;
        }

        set
        {
            moves = value;
        }
    }

    public Stack<Move> RealMoves
    {
        get
        {
            return realMoves;
        }

        set
        {
            realMoves = value;
        }
    }

    public Move Current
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




    public bool Finished
    {
        get
        {
            return finished;
        }

        set
        {
            finished = value;
        }
    }

    /// <summary>
    /// Both dates are set at construction, so until finish updates endDate the result is near zero.
    /// Example: StartDate 2000-01-01 and EndDate 2000-01-02 give 86400000.
    /// </summary>
    public long duration()
    {
        return (long)(endDate - startDate).TotalMilliseconds;
    }

    public void startNewMove()
    {
        this.current = new Move();
    }

    /// <summary>
    /// A move that ArrayList.Contains already finds in the log is skipped, so it is also kept off
    /// the stack.
    /// </summary>
    public void registerMove(Move newMove)
    {
        if (!moves.Contains(newMove))
        {
            moves.Add(newMove);
            realMoves.push(newMove);
            Debug.Log("moves count = "+moves.Count);
        }
    }

    /// <summary>
    /// Fills current with the finished move's data and registers a copy, not current itself.
    /// startNewMove then replaces current, so the registered entry is not changed by later edits.
    /// </summary>
    public void finishMove(int pDisc, int pPoleStart, int pPoleEnd, bool ruleBroken, bool restart)
    {
        Debug.Log("entro al finish move");
        // After an undo on an empty stack current is null, so a fresh move is started to fill.
        if (current == null)
        {
            startNewMove();
        }
        this.current.Disc=pDisc;
        this.current.PoleStart=pPoleStart;
        this.current.PoleEnd=pPoleEnd;
        this.current.RuleBreak=ruleBroken;
        this.current.Restart=restart;
        Move move = new Move(current.RuleBreak, current.Restart, current.Hint, current.Back, current.Disc, current.PoleStart,
           current.PoleEnd, current.StartDate);
        registerMove(move);
        startNewMove();
    }

    /// <summary>
    /// Counts log entries, including back and hint entries, minus one. Example: 3 entries give 2,
    /// and an empty log gives 0.
    /// </summary>
    public int numberRealMoves()
    {
        if (moves != null && moves.Count > 0) {
            return moves.Count - 1;
        }
        else
        {
            return 0;
        }
    }

    /// <summary>
    /// Stack size minus one, so 4 registered moves still on the stack give 3.
    /// </summary>
    public int numberMovesShown()
    {
        if (moves != null && realMoves.size() > 0)
        {
            return realMoves.size() - 1;
        }
        else
        {
            return 0;
        }
    }

    public int numberRealMovesToShowCurrent()
    {
        return realMoves.size();
    }

    /// <summary>
    /// Counts log entries flagged Back, that is one for each successful backPressed.
    /// </summary>
    public int numberBackMoves()
    {
        int cont = 0;
        if(moves != null)
        {
            foreach (Move move in moves)
            {
                if (move.Back)
                {
                    cont++;
                }
            }
        }
        return cont;
    }

    /// <summary>
    /// Skips entries that are both Hint and Back, because a back entry copies the popped move's
    /// Hint flag.
    /// </summary>
    public int numberHintMoves()
    {
        int cont = 0;
        if (moves != null)
        {
            foreach (Move move in moves)
            {
                if (move != null && move.Hint && !move.Back) {
                    cont++;
                }
            }
        }
        return cont;
    }

    //we take into account just real moves (show moves), we dont take into account 'hint' nor 'back' moves
    //Average = ∑duration/count
    public long averageMoveDuration()
    {
        long sum = 0;
        int cont = 0;
        if (moves != null)
        {
            foreach (Move move in moves)
            {
                if (move!=null && !move.Back && !move.Hint && !move.Restart)
                {
                    sum += move.duration();
                    cont++;
                }
            }
        }
        try
        {
            return sum / cont;
        }
        catch(Exception e)
        {
            Debug.Log("Exception because number of moves is 0 - " + e.Message);
            return 0;
        }
    }

    public void finish(bool win)
    {
        this.endDate = DateTime.Now;
        Debug.Log("end date en finish: " + endDate);
        this.attemptWon = win;
    }

    /// <summary>
    /// True unless some move still on the stack broke a rule. Undone moves have been popped, so
    /// they no longer count, and an empty stack gives true.
    /// </summary>
    public bool validateWin()
    {
        bool win = true;
        List<Move> movesArray = realMoves.toArrayList();
        foreach(Move move in movesArray)
        {
            if (move.RuleBreak)
            {
                win = false;
                break;
            }
        }
        return win;
    }

    /// <summary>
    /// Stack.pop returns null on an empty stack, which leads to the null branch. In that case
    /// nothing is logged.
    /// </summary>
    public Move backPressed()
    {
        try
        {
            current = realMoves.pop();
            Debug.Log("real moves count = " + realMoves.size());
        }
        catch (Exception)
        {
            current = null;
        }
        if (current != null)
        {
            Move newMove = new Move(current.RuleBreak, current.Restart, current.Hint, current.Back, current.Disc, current.PoleStart,
            current.PoleEnd, current.StartDate);
            newMove.Back = true;
            moves.Add(newMove);
            Debug.Log("moves count = " + moves.Count);
            // The undone move stays logged in moves, so the next move starts fresh instead of
            // refilling it.
            startNewMove();
            return newMove;
        }
        else
        {
            return null;
        }
        
    }

    public void hintPressed()
    {
        if (current == null)
        {
            current = new Move();
        }
        // The hint entry goes into the log only, and current is left untouched. Setting EndDate to
        // StartDate gives it zero duration.
        Move newMove = new Move(current.RuleBreak, current.Restart, current.Hint, current.Back, current.Disc, current.PoleStart,
            current.PoleEnd, current.StartDate);
        newMove.Hint = true;
        newMove.EndDate = newMove.StartDate;
        moves.Add(newMove);
    }

    /// <summary>
    /// Does nothing while current is null. Otherwise it logs a zero-length restart entry and closes
    /// the attempt as lost with PlayAgain set.
    /// </summary>
    public void restartPressed()
    {
        if (current != null)
        {
            PlayAgain = true;
            Move newMove = new Move(current.RuleBreak, current.Restart, current.Hint, current.Back, current.Disc, current.PoleStart,
            current.PoleEnd, current.StartDate);
            newMove.Restart = true;
            newMove.EndDate = newMove.StartDate;
            moves.Add(newMove);
            finish(false);
        }
    }

    public void exitPressed()
    {
        finish(false);
    }

    /// <summary>
    /// Same value as numberRealMovesToShowCurrent: moves registered and not undone.
    /// </summary>
    public int getMovesCount()
    {
        return realMoves.size();
    }

}
