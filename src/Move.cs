/*
 * Records one player move: which disc went from which pole to which, flags for back, hint, restart
 * and rule-breaking, and the move's start and end times. The parameterless constructor opens a
 * move with only a start time. The other constructor builds a finished move and stamps its end
 * time at construction. ParseModel stores each Move, including its duration in milliseconds.
 */
using System;
using UnityEngine;

public class Move
{
    private DateTime startDate;
    private DateTime endDate;

    private bool back;
    private bool hint;
    private bool restart;
    private bool ruleBreak;

    private int disc;
    private int poleStart;
    private int poleEnd;

    public Move()
    {
        back = false;
        hint = false;
        restart = false;
        ruleBreak = false;

        // -1 marks that no disc or pole has been chosen yet.
        disc = -1;
        poleStart = -1;
        poleEnd = -1;


        startDate = DateTime.Now;
    }

    public Move(bool pRuleBreaked, bool pRestart, bool pHint, bool pBack, int discSelected, int poleSelectedStart, int poleSelectedEnd, DateTime pStartDate)
    {

        back = pBack;
        hint = pHint;
        restart = pRestart;
        ruleBreak = pRuleBreaked;

        disc = discSelected;
        poleStart = poleSelectedStart;
        poleEnd = poleSelectedEnd;

        // The end time is taken at construction rather than passed in, so building a Move this way
        // records it as finished now.
        endDate = DateTime.Now;
        startDate = pStartDate;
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

    public bool Back
    {
        get
        {
            return back;
        }
        set
        {
            back = value;
        }
    }

    public bool Hint
    {
        get
        {
            return hint;
        }
        set
        {
            hint = value;
        }
    }

    public bool Restart
    {
        get
        {
            return restart;
        }
        set
        {
            restart = value;
        }
    }

    public bool RuleBreak
    {
        get
        {
            return ruleBreak;
        }
        set
        {
            ruleBreak = value;
        }
    }

    public int Disc
    {
        get
        {
            return disc;
        }
        set
        {
            disc = value;
        }
    }

    public int PoleStart
    {
        get
        {
            return poleStart;
        }
        set
        {
            poleStart = value;
        }
    }

    public int PoleEnd
    {
        get
        {
            return poleEnd;
        }
        set
        {
            poleEnd = value;
        }
    }


    public long duration()
    {
        // Returns whole milliseconds, with the fraction dropped by the cast: a start of
        // 10:00:00.000 and an end of 10:00:01.750 give 1750. A move from the parameterless
        // constructor whose EndDate was never set still holds DateTime.MinValue, which gives a
        // large negative value.
        return (long)(endDate - startDate).TotalMilliseconds;
    }

    void Start()
    {

    }

    void Update()
    {

    }
}
