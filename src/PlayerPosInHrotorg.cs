/*
 * Builds the checkpoint tables for this level in the inherited playerData collection: twelve
 * entries at indices 1 to 12, with index 0 left empty. Unlike a straight route, this one turns:
 * entries 1 to 9 run along X, entry 10 switches to Z, 11 returns to X facing 270, and 12 runs
 * along Z facing 180. deltaX and deltaZ change with each segment, so the offsets cannot be copied
 * from one entry to the next without checking which axis it uses.
 */
using UnityEngine;

public class PlayerPosInHrotorg : PlayerPositions{

	/// <summary>
	/// Runs once at load; every key must be written for each entry, since a Hashtable lookup of a
	/// missing key returns null instead of failing, and the bad value only shows up later when it
	/// is unboxed.
	/// </summary>
	private void Awake()
	{
		// Index 0 is a padding table that is never filled.
		playerData.Add(new System.Collections.Hashtable());
		playerData.Add(new System.Collections.Hashtable());
		
		/* 1 */
		playerData[1].Clear();
		playerData[1]["position"] = new Vector3(67.40951f, -1.126045f, -51.01978f);
		playerData[1]["rotation"] = new Vector3(0f, 90.00001f, 0f);
		playerData[1]["fw"] = true;
		playerData[1]["positiveDirection"] = true;
		// Entries 1 to 7 share deltaX 20.45558 and deltaZ -51.01978; deltaZ equals the position's
		// z, as it does in every X-axis entry of this level.
		playerData[1]["deltaX"] = 20.45558f;
		playerData[1]["deltaZ"] = -51.01978f;
		playerData[1]["yRot"] = 90f;
		playerData[1]["deltaAngle"] = 90f;
		playerData[1]["moveAxis"] = "X";
		
		playerData.Add(new System.Collections.Hashtable());
		
		/* 2 */
		playerData[2].Clear();
		playerData[2]["position"] = new Vector3(111.383f, -2.161853f, -51.01978f);
		playerData[2]["rotation"] = new Vector3(0f, 90.00001f, 0f);
		playerData[2]["fw"] = true;
		playerData[2]["positiveDirection"] = true;
		playerData[2]["deltaX"] = 20.45558f;
		playerData[2]["deltaZ"] = -51.01978f;
		playerData[2]["yRot"] = 90f;
		playerData[2]["deltaAngle"] = 90f;
		playerData[2]["moveAxis"] = "X";
		
		playerData.Add(new System.Collections.Hashtable());
		
		/* 3 */
		playerData[3].Clear();
		playerData[3]["position"] = new Vector3(55.17044f, 14.60781f, -51.01978f);
		playerData[3]["rotation"] = new Vector3(0f, 90.00001f, 0f);
		playerData[3]["fw"] = true;
		playerData[3]["positiveDirection"] = true;
		playerData[3]["deltaX"] = 20.45558f;
		playerData[3]["deltaZ"] = -51.01978f;
		playerData[3]["yRot"] = 90f;
		playerData[3]["deltaAngle"] = 90f;
		playerData[3]["moveAxis"] = "X";
		
		playerData.Add(new System.Collections.Hashtable());
		
		/* 4 */
		playerData[4].Clear();
		playerData[4]["position"] = new Vector3(134.1365f, 13.91857f, -51.01978f);
		playerData[4]["rotation"] = new Vector3(0f, 90.00001f, 0f);
		playerData[4]["fw"] = true;
		playerData[4]["positiveDirection"] = true;
		playerData[4]["deltaX"] = 20.45558f;
		playerData[4]["deltaZ"] = -51.01978f;
		playerData[4]["yRot"] = 90f;
		playerData[4]["deltaAngle"] = 90f;
		playerData[4]["moveAxis"] = "X";
		
		playerData.Add(new System.Collections.Hashtable());
		
		/* 5 */
		playerData[5].Clear();
		playerData[5]["position"] = new Vector3(174.2806f, 19.10436f, -51.01978f);
		playerData[5]["rotation"] = new Vector3(0f, 270f, 0f);
		playerData[5]["fw"] = false;
		playerData[5]["positiveDirection"] = true;
		playerData[5]["deltaX"] = 20.45558f;
		playerData[5]["deltaZ"] = -51.01978f;
		playerData[5]["yRot"] = 270f;
		playerData[5]["deltaAngle"] = 90f;
		playerData[5]["moveAxis"] = "X";
		
		playerData.Add(new System.Collections.Hashtable());
		
		/* 6 */
		playerData[6].Clear();
		playerData[6]["position"] = new Vector3(202.5586f, 22.88211f, -51.01978f);
		playerData[6]["rotation"] = new Vector3(0f, 90.00001f, 0f);
		playerData[6]["fw"] = true;
		playerData[6]["positiveDirection"] = true;
		playerData[6]["deltaX"] = 20.45558f;
		playerData[6]["deltaZ"] = -51.01978f;
		playerData[6]["yRot"] = 90f;
		playerData[6]["deltaAngle"] = 90f;
		playerData[6]["moveAxis"] = "X";
		
		playerData.Add(new System.Collections.Hashtable());
		
		/* 7 */
		playerData[7].Clear();
		playerData[7]["position"] = new Vector3(234.5561f, 26.73172f, -51.01978f);
		playerData[7]["rotation"] = new Vector3(0f, 90.00001f, 0f);
		playerData[7]["fw"] = true;
		playerData[7]["positiveDirection"] = true;
		playerData[7]["deltaX"] = 20.45558f;
		playerData[7]["deltaZ"] = -51.01978f;
		playerData[7]["yRot"] = 90f;
		playerData[7]["deltaAngle"] = 90f;
		playerData[7]["moveAxis"] = "X";
		
		playerData.Add(new System.Collections.Hashtable());
		
		/* 8 */
		playerData[8].Clear();
		playerData[8]["position"] = new Vector3(285.0442f, 19.51973f, -51.00646f);
		playerData[8]["rotation"] = new Vector3(0f, 90.00001f, 0f);
		playerData[8]["fw"] = true;
		playerData[8]["positiveDirection"] = true;
		// From entry 8 on, each X segment has its own offsets: here 288.5606 and -51.00646, with z
		// shifted slightly from the earlier -51.01978.
		playerData[8]["deltaX"] = 288.5606f;
		playerData[8]["deltaZ"] = -51.00646f;
		playerData[8]["yRot"] = 90f;
		playerData[8]["deltaAngle"] = 90f;
		playerData[8]["moveAxis"] = "X";
		
		playerData.Add(new System.Collections.Hashtable());
		
		/* 9 */
		playerData[9].Clear();
		playerData[9]["position"] = new Vector3(359.0236f, 19.51974f, -79.17316f);
		playerData[9]["rotation"] = new Vector3(0f, 90.00001f, 0f);
		playerData[9]["fw"] = true;
		playerData[9]["positiveDirection"] = true;
		playerData[9]["deltaX"] = 362.9257f;
		playerData[9]["deltaZ"] = -79.17316f;
		playerData[9]["yRot"] = 90f;
		playerData[9]["deltaAngle"] = 90f;
		playerData[9]["moveAxis"] = "X";
		
		playerData.Add(new System.Collections.Hashtable());
		
		/* 10 */
		playerData[10].Clear();
		// Entry 10 moves along Z, so the roles swap: position.x equals deltaX, 362.9257 (the value
		// entry 9 holds), while deltaZ 1.792381 matches the z of entry 11.
		playerData[10]["position"] = new Vector3(362.9257f, 19.51974f, -3.390402f);
		playerData[10]["rotation"] = new Vector3(0f, 0f, 0f);
		playerData[10]["fw"] = true;
		playerData[10]["positiveDirection"] = true;
		playerData[10]["deltaX"] = 362.9257f;
		playerData[10]["deltaZ"] = 1.792381f;
		playerData[10]["yRot"] = 0f;
		// deltaAngle pairs with moveAxis throughout: 0 for Z entries and 90 for X entries.
		playerData[10]["deltaAngle"] = 0f;
		playerData[10]["moveAxis"] = "Z";
		
		playerData.Add(new System.Collections.Hashtable());
		
		/* 11 */
		playerData[11].Clear();
		playerData[11]["position"] = new Vector3(326.4537f, 19.51972f, 1.792381f);
		playerData[11]["rotation"] = new Vector3(0f, 270f, 0f);
		// Entry 11 faces 270 with positiveDirection false and fw true, while entry 5, also at 270,
		// has positiveDirection true and fw false; the two flags are set together per entry, not
		// taken from yRot alone.
		playerData[11]["fw"] = true;
		playerData[11]["positiveDirection"] = false;
		playerData[11]["deltaX"] = 323.2906f;
		playerData[11]["deltaZ"] = 1.792381f;
		playerData[11]["yRot"] = 270f;
		playerData[11]["deltaAngle"] = 90f;
		playerData[11]["moveAxis"] = "X";
		
		playerData.Add(new System.Collections.Hashtable());
		
		/* 12 */
		playerData[12].Clear();
		playerData[12]["position"] = new Vector3(323.2906f, 19.51973f, -30.81284f);
		// Entry 12 is the only one facing 180; its x, 323.2906, matches deltaX, the coordinate
		// held fixed on a Z segment.
		playerData[12]["rotation"] = new Vector3(0f, 180f, 0f);
		playerData[12]["fw"] = true;
		playerData[12]["positiveDirection"] = false;
		playerData[12]["deltaX"] = 323.2906f;
		playerData[12]["deltaZ"] = 1.792381f;
		playerData[12]["yRot"] = 180f;
		playerData[12]["deltaAngle"] = 0f;
		playerData[12]["moveAxis"] = "Z";
		
	}

}
