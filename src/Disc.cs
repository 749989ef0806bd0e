/*
 * A plain record of one disc: its size, the pole it sits on and its height on that pole, all
 * freely settable.
 */
using UnityEngine;

public class Disc {

	public enum SIZE{SMALL, MEDIUM, LARGE, X_LARGE}//From smaller to bigger
	/// <summary>
	/// ANY = -1 makes BOTTOM 0, so a position equals the number of discs beneath it. Pole.putInDisc
	/// relies on this.
	/// </summary>
	public enum POSITION{ANY = -1, BOTTOM, MID_BOT, MID_TOP, TOP}//From bottom to top

	private SIZE size;
	private Pole.LOCATION location;
	private POSITION position;

	public Disc(SIZE pSize, Pole.LOCATION pLocation, POSITION pPosition){
		size = pSize;
		location = pLocation;
		position = pPosition;
	}

	public SIZE Size{
		get{
			return size;
		}set{
			size = value;
		}
	}

	public Pole.LOCATION Location{
		get{
			return location;
		}set{
			location = value;
		}
	}

	public POSITION Position{
		get{
			return position;
		}set{
			position = value;
		}
	}
}
