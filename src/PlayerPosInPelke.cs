/*
 * Builds this stage's checkpoint list in Awake: index 0 stays an empty Hashtable and indices 1 to
 * 10 each receive a position, Euler rotation, fw, positiveDirection, a rotation centre of deltaX
 * 86.66487 and deltaZ -51.01978, yRot, a deltaAngle of 90 and move axis X. Writes go to hard-coded
 * indices, so each block has to add its table first and the list has to be empty when Awake
 * begins.
 */
using UnityEngine;
using System.Collections;

public class PlayerPosInPelke: PlayerPositions
{
	// Use this for initialization
	void Awake ()
	{
		playerData.Add (new Hashtable ());
		playerData.Add (new Hashtable ());
		// Index 1 here faces 90.00001 with fw true, where the other two stages start at 270 with
		// fw false.
		int lastIndex = 1;//index position for in-stair (part 1)	
		playerData [lastIndex].Clear ();
		// A reader takes the spawn with (Vector3)playerData[i]["position"]; an index past 10 makes
		// the list indexer throw ArgumentOutOfRangeException.
		playerData [lastIndex].Add ("position", new Vector3 (152.4496f, 23.86707f, -51.01978f));
		playerData [lastIndex].Add ("rotation", new Vector3 (0, 90.00001f, 0));
		playerData [lastIndex].Add ("fw", true);//dir
		playerData [lastIndex].Add ("positiveDirection", true);//dir
		playerData [lastIndex].Add ("deltaX", 86.66487f);//rotation center
		playerData [lastIndex].Add ("deltaZ", -51.01978f);
		playerData [lastIndex].Add ("yRot", 90f);
		playerData [lastIndex].Add ("deltaAngle", 90f);
		playerData [lastIndex].Add ("moveAxis", "X");

		//-------------------------------5
		playerData.Add (new Hashtable ());
		// Divider numbers in this file (5, 7, 8, 10, 9, 8, 7, 6, 5) repeat and skip values; only
		// lastIndex gives the checkpoint's place.
		lastIndex = 2;
		playerData [lastIndex].Clear ();
		// Indices 1 to 7 stay between x 152.4 and 174.2 while y climbs from 23.9 to 32.9 at index
		// 5 and drops to about 19.4 at indices 6 and 7, so several checkpoints share one small
		// region.
		playerData [lastIndex].Add ("position", new Vector3 (174.1719f, 23.87197f, -51.01978f));
		playerData [lastIndex].Add ("rotation", new Vector3 (0, 270f, 0));
		playerData [lastIndex].Add ("fw", false);
		playerData [lastIndex].Add ("positiveDirection", true);
		playerData [lastIndex].Add ("deltaX", 86.66487f);
		playerData [lastIndex].Add ("deltaZ", -51.01978f);
		playerData [lastIndex].Add ("yRot", 270f);
		playerData [lastIndex].Add ("deltaAngle", 90f);
		playerData [lastIndex].Add ("moveAxis", "X");

		//-------------------------------7
		playerData.Add (new Hashtable ());
		lastIndex = 3;
		playerData [lastIndex].Clear ();
		playerData [lastIndex].Add ("position", new Vector3 (158.7727f, 23.86841f, -51.01978f));
		playerData [lastIndex].Add ("rotation", new Vector3 (0, 270f, 0));
		playerData [lastIndex].Add ("fw", false);
		playerData [lastIndex].Add ("positiveDirection", true);
		playerData [lastIndex].Add ("deltaX", 86.66487f);
		playerData [lastIndex].Add ("deltaZ", -51.01978f);
		playerData [lastIndex].Add ("yRot", 270f);
		playerData [lastIndex].Add ("deltaAngle", 90f);
		playerData [lastIndex].Add ("moveAxis", "X");
	
		//-------------------------------8
		playerData.Add (new Hashtable ());
		lastIndex = 4;
		playerData [lastIndex].Clear ();
		playerData [lastIndex].Add ("position", new Vector3 (171.0201f, 28.45544f, -51.01978f));
		playerData [lastIndex].Add ("rotation", new Vector3 (0, 90.00001f, 0));
		playerData [lastIndex].Add ("fw", true);
		playerData [lastIndex].Add ("positiveDirection", true);
		playerData [lastIndex].Add ("deltaX", 86.66487f);
		playerData [lastIndex].Add ("deltaZ", -51.01978f);
		playerData [lastIndex].Add ("yRot", 90f);
		playerData [lastIndex].Add ("deltaAngle", 90f);
		playerData [lastIndex].Add ("moveAxis", "X");
	
		//-------------------------------10
		playerData.Add (new Hashtable ());
		lastIndex = 5;
		playerData [lastIndex].Clear ();
		playerData [lastIndex].Add ("position", new Vector3 (160.7716f, 32.94013f, -51.01979f));
		playerData [lastIndex].Add ("rotation", new Vector3 (0, 270f, 0));
		playerData [lastIndex].Add ("fw", false);
		playerData [lastIndex].Add ("positiveDirection", true);
		playerData [lastIndex].Add ("deltaX", 86.66487f);
		playerData [lastIndex].Add ("deltaZ", -51.01978f);
		playerData [lastIndex].Add ("yRot", 270f);
		playerData [lastIndex].Add ("deltaAngle", 90f);
		playerData [lastIndex].Add ("moveAxis", "X");
	
		//-------------------------------9
		playerData.Add (new Hashtable ());
		lastIndex = 6;
		playerData [lastIndex].Clear ();
		playerData [lastIndex].Add ("position", new Vector3 (167.2536f, 19.39363f, -51.01978f));
		playerData [lastIndex].Add ("rotation", new Vector3 (0, 90.00001f, 0));
		playerData [lastIndex].Add ("fw", true);
		playerData [lastIndex].Add ("positiveDirection", true);
		playerData [lastIndex].Add ("deltaX", 86.66487f);
		playerData [lastIndex].Add ("deltaZ", -51.01978f);
		playerData [lastIndex].Add ("yRot", 90f);
		playerData [lastIndex].Add ("deltaAngle", 90f);
		playerData [lastIndex].Add ("moveAxis", "X");

		//-------------------------------8
		playerData.Add (new Hashtable ());
		lastIndex = 7;
		playerData [lastIndex].Clear ();
		// Index 7 lies 2.32 units along x from index 6 (169.5769 minus 167.2536) at almost the
		// same height, with the same facing.
		playerData [lastIndex].Add ("position", new Vector3 (169.5769f, 19.40258f, -51.01978f));
		playerData [lastIndex].Add ("rotation", new Vector3 (0, 90.00001f, 0));
		playerData [lastIndex].Add ("fw", true);
		playerData [lastIndex].Add ("positiveDirection", true);
		playerData [lastIndex].Add ("deltaX", 86.66487f);
		playerData [lastIndex].Add ("deltaZ", -51.01978f);
		playerData [lastIndex].Add ("yRot", 90f);
		playerData [lastIndex].Add ("deltaAngle", 90f);
		playerData [lastIndex].Add ("moveAxis", "X");

		//-------------------------------7
		playerData.Add (new Hashtable ());
		lastIndex = 8;
		playerData [lastIndex].Clear ();
		// Index 8 is the last entry facing 270; its x of 220.9 opens the wide gaps that follow, to
		// 317.9 and then 422.6.
		playerData [lastIndex].Add ("position", new Vector3 (220.8546f, 17.04017f,  -51.01974f));
		playerData [lastIndex].Add ("rotation", new Vector3 (0, 270f, 0));
		playerData [lastIndex].Add ("fw", false);
		playerData [lastIndex].Add ("positiveDirection", true);
		playerData [lastIndex].Add ("deltaX", 86.66487f);
		playerData [lastIndex].Add ("deltaZ", -51.01978f);
		playerData [lastIndex].Add ("yRot", 270f);
		playerData [lastIndex].Add ("deltaAngle", 90f);
		playerData [lastIndex].Add ("moveAxis", "X");

		//-------------------------------6
		playerData.Add (new Hashtable ());
		lastIndex = 9;
		playerData [lastIndex].Clear ();
		playerData [lastIndex].Add ("position", new Vector3 (317.8876f, 17.07566f, -51.01993f));
		playerData [lastIndex].Add ("rotation", new Vector3 (0, 90.00001f, 0));
		playerData [lastIndex].Add ("fw", true);
		playerData [lastIndex].Add ("positiveDirection", true);
		playerData [lastIndex].Add ("deltaX", 86.66487f);
		playerData [lastIndex].Add ("deltaZ", -51.01978f);
		playerData [lastIndex].Add ("yRot", 90f);
		playerData [lastIndex].Add ("deltaAngle", 90f);
		playerData [lastIndex].Add ("moveAxis", "X");
	
		//-------------------------------5
		playerData.Add (new Hashtable ());
		// Index 10 is the last, so Count is 11 after Awake and checkpoints with keys occupy
		// indices 1 to 10.
		lastIndex = 10;
		playerData [lastIndex].Clear ();
		playerData [lastIndex].Add ("position", new Vector3 (422.5892f, 17.17317f, -51.01995f));
		playerData [lastIndex].Add ("rotation", new Vector3 (0, 90.00001f, 0));
		playerData [lastIndex].Add ("fw", true);
		playerData [lastIndex].Add ("positiveDirection", true);
		playerData [lastIndex].Add ("deltaX", 86.66487f);
		playerData [lastIndex].Add ("deltaZ", -51.01978f);
		playerData [lastIndex].Add ("yRot", 90f);
		playerData [lastIndex].Add ("deltaAngle", 90f);
		playerData [lastIndex].Add ("moveAxis", "X");
	}
}
