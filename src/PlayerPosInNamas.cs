/*
 * Fills the inherited playerData list with one Hashtable per checkpoint for this stage when Unity
 * wakes the component, so a reader can fetch a checkpoint by its list index. Index 0 stays an
 * empty table and checkpoints run from 1 to 12, each with the same nine keys: spawn position,
 * Euler rotation, two direction flags, a rotation centre (deltaX, deltaZ), a yaw, a turn angle and
 * the move axis. The indices are hard-coded, so they only line up when playerData is empty at the
 * start of Awake and each block adds exactly one table before writing to it.
 */
using UnityEngine;
using System.Collections;

public class PlayerPosInNamas: PlayerPositions
{
	// Use this for initialization
	void Awake()
	{
		// The first table becomes index 0 and never gets keys; playerData[0]["position"] yields
		// null, since Hashtable returns null for a missing key, and unboxing that null to Vector3
		// throws.
		playerData.Add (new Hashtable ());
		playerData.Add (new Hashtable ());
		// lastIndex must equal playerData.Count - 1 after the preceding Add; the two Adds above
		// leave Count at 2, so 1 is the newest slot.
		int lastIndex = 1;//index position for in-stair (part 1)	
		playerData [lastIndex].Clear ();
		// Values are boxed as object, so readers must unbox to the exact stored type: Vector3
		// here, bool for the flags, float for the f literals and string for moveAxis; casting a
		// boxed float straight to int throws InvalidCastException.
		playerData [lastIndex].Add ("position", new Vector3 (95.09654f, -10.47602f, -52.04575f));
		// Only y is set in these Euler angles, and it matches yRot: 270 whenever fw is false and
		// 90.00001 whenever fw is true, in every entry of this file.
		playerData [lastIndex].Add ("rotation", new Vector3 (0, 270f, 0));
		playerData [lastIndex].Add ("fw", false);//dir
		playerData [lastIndex].Add ("positiveDirection", true);//dir
		// deltaX and deltaZ are the same for every checkpoint of this stage, and deltaZ equals the
		// position z of -52.04575, so every spawn lies in one plane of constant z.
		playerData [lastIndex].Add ("deltaX", 74.83298f);//rotation center
		playerData [lastIndex].Add ("deltaZ", -52.04575f);
		playerData [lastIndex].Add ("yRot", 270f);
		playerData [lastIndex].Add ("deltaAngle", 90f);
		playerData [lastIndex].Add ("moveAxis", "X");
	
		//-------------------------------1
		playerData.Add (new Hashtable ());
		// The divider numbers run one behind lastIndex; the list index, not the divider, is the
		// checkpoint number.
		lastIndex = 2;
		playerData [lastIndex].Clear ();
		// Checkpoint order is list order, not x order: x goes 95.1, 128.3, 96.3 over indices 1 to
		// 3.
		playerData [lastIndex].Add ("position", new Vector3 (128.2964f, 42.30403f, -52.04575f));
		playerData [lastIndex].Add ("rotation", new Vector3 (0, 90.00001f, 0));
		playerData [lastIndex].Add ("fw", true);
		playerData [lastIndex].Add ("positiveDirection", true);
		playerData [lastIndex].Add ("deltaX", 74.83298f);
		playerData [lastIndex].Add ("deltaZ", -52.04575f);
		playerData [lastIndex].Add ("yRot", 90f);
		playerData [lastIndex].Add ("deltaAngle", 90f);
		playerData [lastIndex].Add ("moveAxis", "X");
	
		//-------------------------------2
		playerData.Add (new Hashtable ());
		lastIndex = 3;
		playerData [lastIndex].Clear ();
		playerData [lastIndex].Add ("position", new Vector3 (96.29645f, 21.6842f, -52.04574f));
		playerData [lastIndex].Add ("rotation", new Vector3 (0, 270f, 0));
		playerData [lastIndex].Add ("fw", false);
		playerData [lastIndex].Add ("positiveDirection", true);
		playerData [lastIndex].Add ("deltaX", 74.83298f);
		playerData [lastIndex].Add ("deltaZ", -52.04575f);
		playerData [lastIndex].Add ("yRot", 270f);
		playerData [lastIndex].Add ("deltaAngle", 90f);
		playerData [lastIndex].Add ("moveAxis", "X");
	
		//-------------------------------3
		playerData.Add (new Hashtable ());
		lastIndex = 4;
		playerData [lastIndex].Clear ();
		// fw is stored per checkpoint rather than following the x step: index 4 lies 25 units
		// further along x than index 3 yet keeps false.
		playerData [lastIndex].Add ("position", new Vector3 (121.3056f, 5.183728f, -52.04575f));
		playerData [lastIndex].Add ("rotation", new Vector3 (0, 270f, 0));
		playerData [lastIndex].Add ("fw", false);
		playerData [lastIndex].Add ("positiveDirection", true);
		playerData [lastIndex].Add ("deltaX", 74.83298f);
		playerData [lastIndex].Add ("deltaZ", -52.04575f);
		playerData [lastIndex].Add ("yRot", 270f);
		playerData [lastIndex].Add ("deltaAngle", 90f);
		playerData [lastIndex].Add ("moveAxis", "X");
	
		//-------------------------------4
		playerData.Add (new Hashtable ());
		lastIndex = 5;
		playerData [lastIndex].Clear ();
		playerData [lastIndex].Add ("position", new Vector3 (141.6184f, 25.50529f, -52.04575f));
		playerData [lastIndex].Add ("rotation", new Vector3 (0, 90.00001f, 0));
		playerData [lastIndex].Add ("fw", true);
		playerData [lastIndex].Add ("positiveDirection", true);
		playerData [lastIndex].Add ("deltaX", 74.83298f);
		playerData [lastIndex].Add ("deltaZ", -52.04575f);
		playerData [lastIndex].Add ("yRot", 90f);
		playerData [lastIndex].Add ("deltaAngle", 90f);
		playerData [lastIndex].Add ("moveAxis", "X");
	
		
		//-------------------------------5
		playerData.Add (new Hashtable ());
		lastIndex = 6;
		playerData [lastIndex].Clear ();
		playerData [lastIndex].Add ("position", new Vector3 (122.8959f, 25.85516f, -52.04575f));
		playerData [lastIndex].Add ("rotation", new Vector3 (0, 270f, 0));
		playerData [lastIndex].Add ("fw", false);
		playerData [lastIndex].Add ("positiveDirection", true);
		playerData [lastIndex].Add ("deltaX", 74.83298f);
		playerData [lastIndex].Add ("deltaZ", -52.04575f);
		playerData [lastIndex].Add ("yRot", 270f);
		playerData [lastIndex].Add ("deltaAngle", 90f);
		playerData [lastIndex].Add ("moveAxis", "X");

        //-------------------------------6
        playerData.Add (new Hashtable ());
		lastIndex = 7;
		playerData [lastIndex].Clear ();
		// From index 7 on, every entry faces 90 with fw true and x only rises: 139.5, 163.7,
		// 204.6, 304.5, 380.8, 421.6.
		playerData [lastIndex].Add ("position", new Vector3 (139.4585f, -3.116036f, -52.04575f));
		playerData [lastIndex].Add ("rotation", new Vector3 (0, 90.00001f, 0));
		playerData [lastIndex].Add ("fw", true);
		playerData [lastIndex].Add ("positiveDirection", true);
		playerData [lastIndex].Add ("deltaX", 74.83298f);
		playerData [lastIndex].Add ("deltaZ", -52.04575f);
		playerData [lastIndex].Add ("yRot", 90f);
		playerData [lastIndex].Add ("deltaAngle", 90f);
		playerData [lastIndex].Add ("moveAxis", "X");

		//-------------------------------7
		playerData.Add (new Hashtable ());
		lastIndex = 8;
		playerData [lastIndex].Clear ();
		playerData [lastIndex].Add ("position", new Vector3 (163.7125f, 21.64539f,  -52.04575f));
		playerData [lastIndex].Add ("rotation", new Vector3 (0, 90.00001f, 0));
		playerData [lastIndex].Add ("fw", true);
		playerData [lastIndex].Add ("positiveDirection", true);
		playerData [lastIndex].Add ("deltaX", 74.83298f);
		playerData [lastIndex].Add ("deltaZ", -52.04575f);
		playerData [lastIndex].Add ("yRot", 90f);
		playerData [lastIndex].Add ("deltaAngle", 90f);
		playerData [lastIndex].Add ("moveAxis", "X");
	
		//-------------------------------8
		playerData.Add (new Hashtable ());
		lastIndex = 9;
		playerData [lastIndex].Clear ();
		playerData [lastIndex].Add ("position", new Vector3 (204.6266f, 22.55849f, -52.04575f));
		playerData [lastIndex].Add ("rotation", new Vector3 (0, 90.00001f, 0));
		playerData [lastIndex].Add ("fw", true);
		playerData [lastIndex].Add ("positiveDirection", true);
		playerData [lastIndex].Add ("deltaX", 74.83298f);
		playerData [lastIndex].Add ("deltaZ", -52.04575f);
		playerData [lastIndex].Add ("yRot", 90f);
		playerData [lastIndex].Add ("deltaAngle", 90f);
		playerData [lastIndex].Add ("moveAxis", "X");

		//-------------------------------9
		playerData.Add (new Hashtable ());
		lastIndex = 10;
		playerData [lastIndex].Clear ();
		playerData [lastIndex].Add ("position", new Vector3 (304.4895f, 21.14897f, -52.04575f));
		playerData [lastIndex].Add ("rotation", new Vector3 (0, 90.00001f, 0));
		playerData [lastIndex].Add ("fw", true);
		playerData [lastIndex].Add ("positiveDirection", true);
		playerData [lastIndex].Add ("deltaX", 74.83298f);
		playerData [lastIndex].Add ("deltaZ", -52.04575f);
		playerData [lastIndex].Add ("yRot", 90f);
		playerData [lastIndex].Add ("deltaAngle", 90f);
		playerData [lastIndex].Add ("moveAxis", "X");

		//-------------------------------10
		playerData.Add (new Hashtable ());
		lastIndex = 11;
		playerData [lastIndex].Clear ();
		playerData [lastIndex].Add ("position", new Vector3 (380.8047f, 21.3675f, -52.04575f));
		playerData [lastIndex].Add ("rotation", new Vector3 (0, 90.00001f, 0));
		playerData [lastIndex].Add ("fw", true);
		playerData [lastIndex].Add ("positiveDirection", true);
		playerData [lastIndex].Add ("deltaX", 74.83298f);
		playerData [lastIndex].Add ("deltaZ", -52.04575f);
		playerData [lastIndex].Add ("yRot", 90f);
		playerData [lastIndex].Add ("deltaAngle", 90f);
		playerData [lastIndex].Add ("moveAxis", "X");

        //-------------------------------11
        playerData.Add(new Hashtable());
        // Index 12 is the last, so Count is 13 after Awake; a loop over the whole list also meets
        // the empty table at index 0.
        lastIndex = 12;
        playerData[lastIndex].Clear();
        playerData[lastIndex].Add("position", new Vector3(421.5952f, 20.8899f, -52.04575f));
        playerData[lastIndex].Add("rotation", new Vector3(0, 90.00001f, 0));
        playerData[lastIndex].Add("fw", true);
        playerData[lastIndex].Add("positiveDirection", true);
        playerData[lastIndex].Add("deltaX", 74.83298f);
        playerData[lastIndex].Add("deltaZ", -52.04575f);
        playerData[lastIndex].Add("yRot", 90f);
        playerData[lastIndex].Add("deltaAngle", 90f);
        playerData[lastIndex].Add("moveAxis", "X");
    }
}
