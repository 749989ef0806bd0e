/*
 * Models one pole as a stack of discs, giving each added disc a position from the stack size and
 * offering checks on what the pole holds.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class Pole {

	public enum LOCATION{ANY = -1, LEFT, MID, RIGHT};

	private LOCATION location;	//Coordinate location to place the object
	private Stack<Disc> discs;	//List of Discs in the pole

	public Pole(LOCATION pLocation){
		location = pLocation;
		discs = new Stack<Disc> ();
	}
		
	public LOCATION Location{
		get{
			return location;
		}set{
			location = value;
		}
	}

	public int poleDiscCount(){
		return discs.size();
	}

	public Disc takeOutDisc(){
		if (!discs.isEmpty ()) {
			return discs.pop ();
		}
		return null;
	}

	public void putInDisc(Disc pDisc){
		// The position is the count before the push: an empty pole gives BOTTOM, and a pole with
		// two discs gives MID_TOP. Only counts 0 to 3 have named positions.
		pDisc.Position = (Disc.POSITION) discs.size ();
		discs.push (pDisc);
	}

	public bool poleHasDisc(Disc.SIZE pDisc){
		bool res = false;
		if (discs.size () > 0) {
			// Scans every disc without stopping early, and returns true if any has the requested
			// size.
			List<Disc> tDiscs = discs.toArrayList ();
			foreach (Disc aux in tDiscs) {
				if (aux.Size == pDisc) {
					res = true;
				}
			}
		}
		return res;
	}

    public List<Disc> getDiscs() {
        return discs.toArrayList();
    }

    public int getAmountOfDiscs()
    {
        return discs.size();
    }

    public bool poleBreakRules() {
        bool res = false;
        List<Disc> tDiscs = discs.toArrayList();
        int lastSize = -1;
        foreach (Disc aux in tDiscs) {
            // Reports a break when any disc in the list's order is smaller than the one before it.
            // For sizes SMALL, LARGE, MEDIUM it trips at MEDIUM. Empty and single-disc poles never
            // break.
            if ((int) aux.Size < lastSize) {
                res = true;
                break;
            }
            lastSize = (int)aux.Size;
        }

        return res;
    }
}
