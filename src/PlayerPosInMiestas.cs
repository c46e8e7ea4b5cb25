/*
 * Sets up eight checkpoint tables for this level in the inherited playerData collection, filled in
 * Awake, with index 0 empty and checkpoint n at index n. The path alternates axes: entry 1 runs
 * along Z, entries 2 and 3 along X facing 270, entry 4 along Z facing 180, and entries 5 to 8
 * along X at z of about -37.
 */
using UnityEngine;

public class PlayerPosInMiestas : PlayerPositions{

	private void Awake()
	{
		playerData.Add(new System.Collections.Hashtable());
		playerData.Add(new System.Collections.Hashtable());
	
		/* 1 */
		playerData[1].Clear();
		// Entry 1's position is rounded to (59.3, 10, -34.9), and its x sits 0.01332 from deltaX
		// 59.31332; its deltaZ of -51.26943 is not its z, unlike the X-axis entries, whose deltaZ
		// tracks z.
		playerData[1]["position"] = new Vector3(59.3f, 10f, -34.9f);
		playerData[1]["rotation"] = new Vector3(0f, 0f, 0f);
		playerData[1]["fw"] = true;
		playerData[1]["positiveDirection"] = true;
		playerData[1]["deltaX"] = 59.31332f;
		playerData[1]["deltaZ"] = -51.26943f;
		playerData[1]["yRot"] = 0f;
		playerData[1]["deltaAngle"] = 0f;
		playerData[1]["moveAxis"] = "Z";

		playerData.Add(new System.Collections.Hashtable());
		
		/* 2 */
		playerData[2].Clear();
		playerData[2]["position"] = new Vector3(50.86853f, 9.961775f, -24.23653f);
		playerData[2]["rotation"] = new Vector3(0f, 270f, 0f);
		playerData[2]["fw"] = true;
		// Entries 2 to 4 have positiveDirection false and fw true; entry 6, facing 270 with
		// positiveDirection true, is the only one where fw is false.
		playerData[2]["positiveDirection"] = false;
		playerData[2]["deltaX"] = 59.31332f;
		playerData[2]["deltaZ"] = -24.23652f;
		playerData[2]["yRot"] = 270f;
		playerData[2]["deltaAngle"] = 90f;
		playerData[2]["moveAxis"] = "X";
		
		playerData.Add(new System.Collections.Hashtable());
		
		/* 3 */
		playerData[3].Clear();
		playerData[3]["position"] = new Vector3(38.63855f, 9.65868f, -24.23652f);
		playerData[3]["rotation"] = new Vector3(0f, 270f, 0f);
		playerData[3]["fw"] = true;
		playerData[3]["positiveDirection"] = false;
		playerData[3]["deltaX"] = 59.31332f;
		playerData[3]["deltaZ"] = -24.23652f;
		playerData[3]["yRot"] = 270f;
		playerData[3]["deltaAngle"] = 90f;
		playerData[3]["moveAxis"] = "X";
		
		playerData.Add(new System.Collections.Hashtable());
		
		/* 4 */
		playerData[4].Clear();
		playerData[4]["position"] = new Vector3(5.350941f, 12.12141f, -27.34812f);
		playerData[4]["rotation"] = new Vector3(0f, 180f, 0f);
		playerData[4]["fw"] = true;
		playerData[4]["positiveDirection"] = false;
		// On this Z entry deltaX is the entry's own x, 5.350941, and entries 5 to 8 keep that
		// deltaX after the path returns to X.
		playerData[4]["deltaX"] = 5.350941f;
		playerData[4]["deltaZ"] = -24.23652f;
		playerData[4]["yRot"] = 180f;
		playerData[4]["deltaAngle"] = 0f;
		playerData[4]["moveAxis"] = "Z";
		
		playerData.Add(new System.Collections.Hashtable());
		
		/* 5 */
		playerData[5].Clear();
		playerData[5]["position"] = new Vector3(7.88055f, 16.35684f, -37.00315f);
		playerData[5]["rotation"] = new Vector3(0f, 90.00001f, 0f);
		playerData[5]["fw"] = true;
		playerData[5]["positiveDirection"] = true;
		playerData[5]["deltaX"] = 5.350941f;
		// deltaZ -37.00327 is shared by entries 5 to 8, though entry 5's z is -37.00315, about
		// 0.00012 away.
		playerData[5]["deltaZ"] = -37.00327f;
		playerData[5]["yRot"] = 90f;
		playerData[5]["deltaAngle"] = 90f;
		playerData[5]["moveAxis"] = "X";
		
		playerData.Add(new System.Collections.Hashtable());
		
		/* 6 */
		playerData[6].Clear();
		playerData[6]["position"] = new Vector3(28.4228f, 9.658682f, -37.00327f);
		playerData[6]["rotation"] = new Vector3(0f, 270f, 0f);
		playerData[6]["fw"] = false;
		playerData[6]["positiveDirection"] = true;
		playerData[6]["deltaX"] = 5.350941f;
		playerData[6]["deltaZ"] = -37.00327f;
		playerData[6]["yRot"] = 270f;
		playerData[6]["deltaAngle"] = 90f;
		playerData[6]["moveAxis"] = "X";
		
		playerData.Add(new System.Collections.Hashtable());
		
		/* 7 */
		playerData[7].Clear();
		playerData[7]["position"] = new Vector3(22.8088f, 16.5999f, -37.00327f);
		playerData[7]["rotation"] = new Vector3(0f, 90.00001f, 0f);
		playerData[7]["fw"] = true;
		playerData[7]["positiveDirection"] = true;
		playerData[7]["deltaX"] = 5.350941f;
		playerData[7]["deltaZ"] = -37.00327f;
		playerData[7]["yRot"] = 90f;
		playerData[7]["deltaAngle"] = 90f;
		playerData[7]["moveAxis"] = "X";
		
		playerData.Add(new System.Collections.Hashtable());
		
		/* 8 */
		playerData[8].Clear();
		playerData[8]["position"] = new Vector3(32.26422f, 16.63305f, -37.00327f);
		playerData[8]["rotation"] = new Vector3(0f, 90.00001f, 0f);
		playerData[8]["fw"] = true;
		playerData[8]["positiveDirection"] = true;
		playerData[8]["deltaX"] = 5.350941f;
		playerData[8]["deltaZ"] = -37.00327f;
		playerData[8]["yRot"] = 90f;
		// Entry 8 is the last, leaving playerData with nine tables.
		playerData[8]["deltaAngle"] = 90f;
		playerData[8]["moveAxis"] = "X";
	}

}
