/*
 * Loads this stage's checkpoint list in Awake, leaving index 0 as an empty Hashtable and writing
 * twelve entries at indices 1 to 12 with the same nine keys as the other stages. Every entry
 * shares the rotation centre deltaX 89.98871 and deltaZ -51.76752, a deltaAngle of 90 and the X
 * move axis, so only position, facing and yaw vary between checkpoints. Each block must add its
 * table before writing to its hard-coded index, and the list must start empty for those indices to
 * hold.
 */
using UnityEngine;
using System.Collections;

public class PlayerPosInOla: PlayerPositions
{
	// Use this for initialization
	void Awake ()
	{
		playerData.Add (new Hashtable ());
		playerData.Add (new Hashtable ());
		// lastIndex starts at 1 because the two Adds above leave Count at 2; index 0 keeps no keys
		// and any lookup in it returns null.
		int lastIndex = 1;//index position for in-stair (part 1)	
		playerData [lastIndex].Clear ();
		playerData [lastIndex].Add ("position", new Vector3 (112.1001f, 16.27032f, -51.76752f));
		// Entries with a y rotation of 270 carry fw false; in this stage only indices 1 and 5 do,
		// while all others use 90.00001 with fw true.
		playerData [lastIndex].Add ("rotation", new Vector3 (0, 270f, 0));
		playerData [lastIndex].Add ("fw", false);//dir
		playerData [lastIndex].Add ("positiveDirection", true);//dir
		// Hashtable.Add throws ArgumentException if a key appears twice in one table, so each key
		// may be written only once per block.
		playerData [lastIndex].Add ("deltaX", 89.98871f);//rotation center
		playerData [lastIndex].Add ("deltaZ", -51.76752f);
		// yRot is stored as a float equal to the rotation y rounded to 90 or 270; a reader must
		// unbox it as float, not int.
		playerData [lastIndex].Add ("yRot", 270f);
		playerData [lastIndex].Add ("deltaAngle", 90f);
		playerData [lastIndex].Add ("moveAxis", "X");

		//-------------------------------11
		playerData.Add (new Hashtable ());
		// The divider numbers in this file run 11, 12, 13, then 10 down to 3 and do not match the
		// list; lastIndex alone fixes a checkpoint's place.
		lastIndex = 2;
		playerData [lastIndex].Clear ();
		// Index 2 sits 12.53 below index 1 in y (16.27032 minus 3.742099) at almost the same x,
		// with fw switching from false to true.
		playerData [lastIndex].Add ("position", new Vector3 (111.4683f, 3.742099f, -51.76752f));
		playerData [lastIndex].Add ("rotation", new Vector3 (0, 90.00001f, 0));
		playerData [lastIndex].Add ("fw", true);
		playerData [lastIndex].Add ("positiveDirection", true);
		playerData [lastIndex].Add ("deltaX", 89.98871f);
		playerData [lastIndex].Add ("deltaZ", -51.76752f);
		playerData [lastIndex].Add ("yRot", 90f);
		playerData [lastIndex].Add ("deltaAngle", 90f);
		playerData [lastIndex].Add ("moveAxis", "X");

		//-------------------------------12
		playerData.Add (new Hashtable ());
		lastIndex = 3;
		playerData [lastIndex].Clear ();
		playerData [lastIndex].Add ("position", new Vector3 (136.2192f, 7.858109f, -51.76752f));
		playerData [lastIndex].Add ("rotation", new Vector3 (0, 90.00001f, 0));
		playerData [lastIndex].Add ("fw", true);
		playerData [lastIndex].Add ("positiveDirection", true);
		playerData [lastIndex].Add ("deltaX", 89.98871f);
		playerData [lastIndex].Add ("deltaZ", -51.76752f);
		playerData [lastIndex].Add ("yRot", 90f);
		playerData [lastIndex].Add ("deltaAngle", 90f);
		playerData [lastIndex].Add ("moveAxis", "X");
		//-------------------------------13
		playerData.Add (new Hashtable ());
		lastIndex = 4;
		playerData [lastIndex].Clear ();
		playerData [lastIndex].Add ("position", new Vector3 (160.0225f, 2.585431f, -51.76752f));
		playerData [lastIndex].Add ("rotation", new Vector3 (0, 90.00001f, 0));
		playerData [lastIndex].Add ("fw", true);
		playerData [lastIndex].Add ("positiveDirection", true);
		playerData [lastIndex].Add ("deltaX", 89.98871f);
		playerData [lastIndex].Add ("deltaZ", -51.76752f);
		playerData [lastIndex].Add ("yRot", 90f);
		playerData [lastIndex].Add ("deltaAngle", 90f);
		playerData [lastIndex].Add ("moveAxis", "X");
	
		//-------------------------------10
		playerData.Add (new Hashtable ());
		// Index 5 is the only entry after index 1 facing 270, lying between x 160.0 at index 4 and
		// 201.0 at index 6.
		lastIndex = 5;
		playerData [lastIndex].Clear ();
		playerData [lastIndex].Add ("position", new Vector3 (185.5938f, 10.23857f, -51.76752f));
		playerData [lastIndex].Add ("rotation", new Vector3 (0, 270f, 0));
		playerData [lastIndex].Add ("fw", false);
		playerData [lastIndex].Add ("positiveDirection", true);
		playerData [lastIndex].Add ("deltaX", 89.98871f);
		playerData [lastIndex].Add ("deltaZ", -51.76752f);
		playerData [lastIndex].Add ("yRot", 270f);
		playerData [lastIndex].Add ("deltaAngle", 90f);
		playerData [lastIndex].Add ("moveAxis", "X");
	
		//-------------------------------9
		playerData.Add (new Hashtable ());
		lastIndex = 6;
		playerData [lastIndex].Clear ();
		playerData [lastIndex].Add ("position", new Vector3 (201.0303f, 4.159959f, -51.76752f));
		playerData [lastIndex].Add ("rotation", new Vector3 (0, 90.00001f, 0));
		playerData [lastIndex].Add ("fw", true);
		playerData [lastIndex].Add ("positiveDirection", true);
		playerData [lastIndex].Add ("deltaX", 89.98871f);
		playerData [lastIndex].Add ("deltaZ", -51.76752f);
		playerData [lastIndex].Add ("yRot", 90f);
		playerData [lastIndex].Add ("deltaAngle", 90f);
		playerData [lastIndex].Add ("moveAxis", "X");

		//-------------------------------8
		playerData.Add (new Hashtable ());
		lastIndex = 7;
		playerData [lastIndex].Clear ();
		playerData [lastIndex].Add ("position", new Vector3 (244.1736f, 3.118639f, -51.76752f));
		playerData [lastIndex].Add ("rotation", new Vector3 (0, 90.00001f, 0));
		playerData [lastIndex].Add ("fw", true);
		playerData [lastIndex].Add ("positiveDirection", true);
		playerData [lastIndex].Add ("deltaX", 89.98871f);
		playerData [lastIndex].Add ("deltaZ", -51.76752f);
		playerData [lastIndex].Add ("yRot", 90f);
		playerData [lastIndex].Add ("deltaAngle", 90f);
		playerData [lastIndex].Add ("moveAxis", "X");
	
		//-------------------------------7
		playerData.Add (new Hashtable ());
		lastIndex = 8;
		playerData [lastIndex].Clear ();
		playerData [lastIndex].Add ("position", new Vector3 (254.3116f, 2.760161f,  -51.76752f));
		playerData [lastIndex].Add ("rotation", new Vector3 (0, 90.00001f, 0));
		playerData [lastIndex].Add ("fw", true);
		playerData [lastIndex].Add ("positiveDirection", true);
		playerData [lastIndex].Add ("deltaX", 89.98871f);
		playerData [lastIndex].Add ("deltaZ", -51.76752f);
		playerData [lastIndex].Add ("yRot", 90f);
		playerData [lastIndex].Add ("deltaAngle", 90f);
		playerData [lastIndex].Add ("moveAxis", "X");
	
		//-------------------------------6
		playerData.Add (new Hashtable ());
		lastIndex = 9;
		playerData [lastIndex].Clear ();
		playerData [lastIndex].Add ("position", new Vector3 (292.113f, 8.481326f, -51.76752f));
		playerData [lastIndex].Add ("rotation", new Vector3 (0, 90.00001f, 0));
		playerData [lastIndex].Add ("fw", true);
		playerData [lastIndex].Add ("positiveDirection", true);
		playerData [lastIndex].Add ("deltaX", 89.98871f);
		playerData [lastIndex].Add ("deltaZ", -51.76752f);
		playerData [lastIndex].Add ("yRot", 90f);
		playerData [lastIndex].Add ("deltaAngle", 90f);
		playerData [lastIndex].Add ("moveAxis", "X");

		//-------------------------------5
		playerData.Add (new Hashtable ());
		lastIndex = 10;
		playerData [lastIndex].Clear ();
		// Indices 10 and 11 are the only checkpoints of this stage below zero in y, at about -7.51
		// and -7.86.
		playerData [lastIndex].Add ("position", new Vector3 (304.0612f, -7.512071f, -51.76752f));
		playerData [lastIndex].Add ("rotation", new Vector3 (0, 90.00001f, 0));
		playerData [lastIndex].Add ("fw", true);
		playerData [lastIndex].Add ("positiveDirection", true);
		playerData [lastIndex].Add ("deltaX", 89.98871f);
		playerData [lastIndex].Add ("deltaZ", -51.76752f);
		playerData [lastIndex].Add ("yRot", 90f);
		playerData [lastIndex].Add ("deltaAngle", 90f);
		playerData [lastIndex].Add ("moveAxis", "X");
	
		//-------------------------------4
		playerData.Add (new Hashtable ());
		lastIndex = 11;
		playerData [lastIndex].Clear ();
		playerData [lastIndex].Add ("position", new Vector3 (326.7689f, -7.864923f, -51.76731f));
		playerData [lastIndex].Add ("rotation", new Vector3 (0, 90.00001f, 0));
		playerData [lastIndex].Add ("fw", true);
		playerData [lastIndex].Add ("positiveDirection", true);
		playerData [lastIndex].Add ("deltaX", 89.98871f);
		playerData [lastIndex].Add ("deltaZ", -51.76752f);
		playerData [lastIndex].Add ("yRot", 90f);
		playerData [lastIndex].Add ("deltaAngle", 90f);
		playerData [lastIndex].Add ("moveAxis", "X");

		//-------------------------------3
		playerData.Add (new Hashtable ());
		// Index 12 is the last, so Count is 13 after Awake; from index 2 onward x only rises, from
		// 111.5 to 352.2.
		lastIndex = 12;
		playerData [lastIndex].Clear ();
		playerData [lastIndex].Add ("position", new Vector3 (352.2216f, 8.346369f, -51.76752f));
		playerData [lastIndex].Add ("rotation", new Vector3 (0, 90.00001f, 0));
		playerData [lastIndex].Add ("fw", true);
		playerData [lastIndex].Add ("positiveDirection", true);
		playerData [lastIndex].Add ("deltaX", 89.98871f);
		playerData [lastIndex].Add ("deltaZ", -51.76752f);
		playerData [lastIndex].Add ("yRot", 90f);
		playerData [lastIndex].Add ("deltaAngle", 90f);
		playerData [lastIndex].Add ("moveAxis", "X");
	}
}
