/*
 * Maps the local User, Session, Attempt and Move objects onto Parse records and saves them,
 * returning each save as a Task for the caller to await. The session and attempt ParseObjects
 * created last are kept in fields, and later calls write into them or link to them. So the order
 * matters: createSession before saveSession or saveAttempt, and saveAttempt completed before
 * addMovesToAttemptPublic. usesCounter counts only calls to logIn, saveUser and saveSession.
 */
using System.Collections;
using System.Collections.Generic;
using System.Threading.Tasks;
using Parse;
using UnityEngine;

public class ParseModel : MonoBehaviour {
	public int usesCounter;

	/// <summary>
	/// Starts at 0 and rises by one on each saveAttempt call, failed saves included. Attempts are
	/// therefore numbered 0, 1, 2 and so on over this component's lifetime.
	/// </summary>
	private int numberAttempt;

	ParseObject currentSession;
	ParseObject currentAttempt;

	/// <summary>
	/// The attempt passed to the latest saveAttempt; addMovesToAttempt reads its moves from here
	/// rather than from its own parameter.
	/// </summary>
	private Attempt localAttempt;

	// Use this for initialization
	void Start () {
		usesCounter = 0;
	}

	public int UsesCounter {
		get{
			return usesCounter;
		} 
		set {
			usesCounter = value;
		}
	}

	//SET PARSEOBJECTS

	private void userParseObject(User pUser){
		// Writes into the cached Parse user in place; nothing is sent until saveUser calls
		// SaveAsync.
		ParseObject currentUser = ParseUser.CurrentUser;

        currentUser["rulesVideoViewed"] = pUser.RulesVideoViewed;
        currentUser["rulesVideoSkipped"] = pUser.RulesVideoSkipped;
        currentUser["testCompleted"] = pUser.TestCompleted;
        currentUser["testDuration"] = pUser.TestDuration;
        currentUser["testAttempts"] = pUser.TestAttempts;
	}


    private ParseObject sessionStartParseObject(Session pSession) {
        // Replaces the cached session record, so attempts and moves saved afterwards point to this
        // newest session.
        currentSession = new ParseObject("LogSession");
        currentSession["user"] = ParseUser.CurrentUser;
        currentSession["deviceType"] = pSession.DeviceType;
        currentSession["deviceModel"] = pSession.DeviceModel;
        currentSession["startDate"] = pSession.StartDate;
        currentSession["endDate"] = pSession.EndDate;

        return currentSession;
    }

    private ParseObject sessionEndParseObject(Session pSession)
    {
        // Relies on createSession having run first; otherwise currentSession has not been set.
        currentSession["endDate"] = pSession.EndDate;
        return currentSession;
    }

    private ParseObject attemptParseObject(Attempt pAttempt, int number) {
        localAttempt = pAttempt;
        Debug.Log("Entro al attemptParseObject en ParseModel");
		currentAttempt = new ParseObject("Attempt");
		currentAttempt["user"] = ParseUser.CurrentUser;
		currentAttempt ["session"] = currentSession;
		currentAttempt ["number"] = number;
        Debug.Log("start: " + pAttempt.StartDate + ", end: " + pAttempt.EndDate);
        // Stores the duration in milliseconds: a start of 12:00:00 and an end of 12:02:30 give
        // 150000.
        currentAttempt ["duration"] = (long) (pAttempt.EndDate - pAttempt.StartDate).TotalMilliseconds;
		currentAttempt["numberMoves"] = pAttempt.numberRealMoves();
		currentAttempt["numberMovesShown"] = pAttempt.numberMovesShown();
		currentAttempt["win"] = pAttempt.AttemptWon;
		currentAttempt["amountBack"] = pAttempt.numberBackMoves();
		currentAttempt["amountHint"] = pAttempt.numberHintMoves();
		currentAttempt["playAgain"] = pAttempt.PlayAgain;
        currentAttempt["averageMoveDuration"] = pAttempt.averageMoveDuration();


        return currentAttempt;
    }

    private ParseObject addMovesToAttempt(Attempt pAttempt) {
        IList<ParseObject> lMoves = new List<ParseObject>();
        ArrayList plainMoves = localAttempt.Moves;
        // Stops before the last index, so the final entry of the moves list is not sent. With 5
        // moves, indexes 0 to 3 are saved and numbered the same way.
        for (int i = 0; i < plainMoves.Count-1; i++)
        {
            Move temp = (Move)plainMoves[i];
            lMoves.Add(moveParseObject(temp, i));
        }

        currentAttempt["moves"] = lMoves;
        
        return currentAttempt;
    }

    private ParseObject moveParseObject(Move pMove, int number) {
        ParseObject move = new ParseObject("Move");
        move["number"] = number;
        move["disc"] = pMove.Disc;
        move["poleInit"] = pMove.PoleStart;
        move["poleDest"] = pMove.PoleEnd;
        move["goBack"] = pMove.Back;
        move["hint"] = pMove.Hint;
        move["duration"] = pMove.duration();
        move["restart"] = pMove.Restart;
        move["ruleBroken"] = pMove.RuleBreak;
        // A pointer made from the ObjectId, which exists only once the attempt record has been
        // saved.
        move["attempt"] = ParseObject.CreateWithoutData("Attempt", currentAttempt.ObjectId);
        move["user"] = ParseUser.CurrentUser;
        move["session"] = currentSession;

        return move;
    }


    public Task logIn(string pUsername, string pPassword) {
		usesCounter ++;
		return ParseUser.LogInAsync (pUsername, pPassword);
	}

	public Task logOut(){
		return ParseUser.LogOutAsync ();
	}

    public Task saveUser(User pUser) {
        usesCounter ++;
		userParseObject (pUser);
		return ParseUser.CurrentUser.SaveAsync ();
	}

	public Task saveSession(Session pSession){
		usesCounter++;
		return sessionEndParseObject (pSession).SaveAsync ();
	}

    public Task createSession(Session pSession) {
        return sessionStartParseObject(pSession).SaveAsync();
    }

    public Task saveAttempt(Attempt pAttempt, Session pSession) {
        Debug.Log("Entro al save attempt parse model, numberAttempt: " + numberAttempt);
        // The number is read before the increment, so the first saved attempt gets 0.
        Task saveTask = attemptParseObject(pAttempt, numberAttempt).SaveAsync();
        numberAttempt += 1;
        return saveTask;
    }

    public Task addMovesToAttemptPublic(Attempt pAttempt)
    {
        return addMovesToAttempt(pAttempt).SaveAsync();
    }


    public int parseUserGetRulesVideoViewed() {
        return ParseUser.CurrentUser.Get<int>("rulesVideoViewed");
    }

    public int parseUserGetRulesVideoSkipped() {
        return ParseUser.CurrentUser.Get<int>("rulesVideoSkipped");
    }

    public bool parseUserGetTestCompleted() {
        return ParseUser.CurrentUser.Get<bool>("testCompleted");
    }

    public long parseUserGetTestDuration()
    {
        return ParseUser.CurrentUser.Get<long>("testDuration");
    }

    public int parseUserGetTestAttempts() {
        return ParseUser.CurrentUser.Get<int>("testAttempts");
    }
}
