/*
 * Moves a rigidbody back and forth between p1 and p2 in FixedUpdate, optionally waiting until
 * M.GetVal(condition) reaches 1. On the first step, p1 can be taken from the current position and
 * p2 made relative to it. Speed ramps by spdinc per second up to spd and resets to 0 at each end.
 */
using UnityEngine;

[System.Serializable]
public class PHBackForth : MonoBehaviour {
  public Vector3 p1;
  public Vector3 p2;

  public bool p1objpos = true;
  public bool p2isoffset = true;

  public float spd = 5;
  public int moveto;

  public float spdinc = 0.4f;
  public float gspd;
  public float enddist = 0.5f;

  public int ridey;
  public string condition;
  public int every;
  public int setted;

  public virtual void Awake () {
	  setted = 0;
	  ridey = 0;
	  every = 0;
  }

  public virtual void FixedUpdate () {
		if(M.pause >= 2){return;}

		if(setted == 0){

			if(p1objpos == true){
				p1 = transform.position;
				moveto = 2;
			}

			// Offset example: position (2,0,0) and p2 (0,3,0) give (2,3,0).
			if(p2isoffset == true){p2 = transform.position+p2;}

			setted = 1;
		}


    	// every cycles 0 to 50, so the condition is checked on 2 of every 51 steps; once ridey is
    	// set, it stays set.
    	every++;if(every > 50){every = 0;}

		if(condition.Length <= 1){
			ridey = 1;
		}

		if(condition.Length >= 2 && ridey <= 0 && every <= 1 && M.GetVal(condition) >= 1){ridey++;}

		if(ridey >= 1){

		if(!(gspd >= spd)){gspd += spdinc * Time.deltaTime;}

		// Lerp by gspd*deltaTime eases toward the target until within enddist, then the direction
		// flips.
		if(!(Vector3.Distance(transform.position, p1) <= enddist) && moveto == 1){rigidbody.MovePosition(Vector3.Lerp (transform.position, p1, gspd * Time.deltaTime));}
		if(Vector3.Distance(transform.position, p1) <= enddist && moveto == 1){moveto = 2;gspd = 0;}

		if(!(Vector3.Distance(transform.position, p2) <= enddist) && moveto == 2){rigidbody.MovePosition(Vector3.Lerp (transform.position, p2, gspd * Time.deltaTime));}
		if(Vector3.Distance(transform.position, p2) <= enddist && moveto == 2){moveto = 1;gspd = 0;}

		}
  }

  public virtual void Main () {
	  // Resets state so the next FixedUpdate redoes setup, heading to p1 unless p1objpos sets
	  // moveto to 2.
	  moveto = 1;gspd = 0;ridey = 0;every = 0;
	  setted = 0;
  }
}
