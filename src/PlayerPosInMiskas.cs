/*
 * Registers nine checkpoint tables for this level in the inherited playerData collection during
 * Awake, with index 0 left empty so checkpoint n sits at index n. Every entry runs along X facing
 * 90, with positiveDirection and fw both true, the same z of -51.31569 and the same offsets. Only
 * the position's x and y vary, and x grows from about 39 to 353 across the entries.
 */
using UnityEngine;

public class PlayerPosInMiskas : PlayerPositions{

	/// <summary>
	/// Because the base class owns playerData, this Awake only appends to it; the order of the Add
	/// calls alone fixes which index each checkpoint gets.
	/// </summary>
	private void Awake()
	{
		// The first of these two tables is index 0 and stays empty.
		playerData.Add(new System.Collections.Hashtable());
		playerData.Add(new System.Collections.Hashtable());
		
		/* 1 */
		playerData[1].Clear();
		// Values are boxed, so readers unbox position and rotation as Vector3, fw and
		// positiveDirection as bool, deltaX to deltaAngle as float and moveAxis as string.
		playerData[1]["position"] = new Vector3(39.37212f, 16.6035f, -51.31569f);
		playerData[1]["rotation"] = new Vector3(0f, 90.00001f, 0f);
		playerData[1]["fw"] = true;
		playerData[1]["positiveDirection"] = true;
		// deltaX 3.196477 is shared by all nine entries and lies below every entry's x, so
		// position.x minus deltaX runs from 36.18 at entry 1 to 349.83 at entry 9.
		playerData[1]["deltaX"] = 3.196477f;
		playerData[1]["deltaZ"] = -51.31569f;
		playerData[1]["yRot"] = 90f;
		playerData[1]["deltaAngle"] = 90f;
		playerData[1]["moveAxis"] = "X";
		
		// Each Add precedes the index it creates; putting an index before its Add would reach past
		// the end of the collection before the table exists.
		playerData.Add(new System.Collections.Hashtable());
		
		/* 2 */
		playerData[2].Clear();
		playerData[2]["position"] = new Vector3(64.06932f, 17.88076f, -51.31569f);
		playerData[2]["rotation"] = new Vector3(0f, 90.00001f, 0f);
		playerData[2]["fw"] = true;
		playerData[2]["positiveDirection"] = true;
		playerData[2]["deltaX"] = 3.196477f;
		playerData[2]["deltaZ"] = -51.31569f;
		playerData[2]["yRot"] = 90f;
		playerData[2]["deltaAngle"] = 90f;
		playerData[2]["moveAxis"] = "X";
		
		playerData.Add(new System.Collections.Hashtable());
		
		/* 3 */
		playerData[3].Clear();
		playerData[3]["position"] = new Vector3(94.22318f, 19.03522f, -51.31569f);
		playerData[3]["rotation"] = new Vector3(0f, 90.00001f, 0f);
		playerData[3]["fw"] = true;
		playerData[3]["positiveDirection"] = true;
		playerData[3]["deltaX"] = 3.196477f;
		playerData[3]["deltaZ"] = -51.31569f;
		playerData[3]["yRot"] = 90f;
		playerData[3]["deltaAngle"] = 90f;
		playerData[3]["moveAxis"] = "X";
		
		playerData.Add(new System.Collections.Hashtable());
		
		/* 4 */
		playerData[4].Clear();
		playerData[4]["position"] = new Vector3(132.8421f, 18.22785f, -51.31569f);
		playerData[4]["rotation"] = new Vector3(0f, 90.00001f, 0f);
		playerData[4]["fw"] = true;
		playerData[4]["positiveDirection"] = true;
		playerData[4]["deltaX"] = 3.196477f;
		playerData[4]["deltaZ"] = -51.31569f;
		playerData[4]["yRot"] = 90f;
		playerData[4]["deltaAngle"] = 90f;
		playerData[4]["moveAxis"] = "X";
		
		playerData.Add(new System.Collections.Hashtable());
		
		/* 5 */
		playerData[5].Clear();
		playerData[5]["position"] = new Vector3(182.3694f, 16.87962f, -51.31569f);
		playerData[5]["rotation"] = new Vector3(0f, 90.00001f, 0f);
		playerData[5]["fw"] = true;
		playerData[5]["positiveDirection"] = true;
		playerData[5]["deltaX"] = 3.196477f;
		playerData[5]["deltaZ"] = -51.31569f;
		playerData[5]["yRot"] = 90f;
		playerData[5]["deltaAngle"] = 90f;
		playerData[5]["moveAxis"] = "X";
		
		playerData.Add(new System.Collections.Hashtable());
		
		/* 6 */
		playerData[6].Clear();
		playerData[6]["position"] = new Vector3(235.287f, 16.38704f, -51.31569f);
		playerData[6]["rotation"] = new Vector3(0f, 90.00001f, 0f);
		playerData[6]["fw"] = true;
		playerData[6]["positiveDirection"] = true;
		playerData[6]["deltaX"] = 3.196477f;
		playerData[6]["deltaZ"] = -51.31569f;
		playerData[6]["yRot"] = 90f;
		playerData[6]["deltaAngle"] = 90f;
		playerData[6]["moveAxis"] = "X";
		
		playerData.Add(new System.Collections.Hashtable());
		
		/* 7 */
		playerData[7].Clear();
		playerData[7]["position"] = new Vector3(277.5388f, 16.5317f, -51.31569f);
		playerData[7]["rotation"] = new Vector3(0f, 90.00001f, 0f);
		playerData[7]["fw"] = true;
		playerData[7]["positiveDirection"] = true;
		playerData[7]["deltaX"] = 3.196477f;
		playerData[7]["deltaZ"] = -51.31569f;
		playerData[7]["yRot"] = 90f;
		playerData[7]["deltaAngle"] = 90f;
		playerData[7]["moveAxis"] = "X";
		
		playerData.Add(new System.Collections.Hashtable());
		
		/* 8 */
		playerData[8].Clear();
		// Entry 8 has the highest y, 21.02166; the others lie between about 16.4 and 19.0.
		playerData[8]["position"] = new Vector3(316.7818f, 21.02166f, -51.31569f);
		playerData[8]["rotation"] = new Vector3(0f, 90.00001f, 0f);
		playerData[8]["fw"] = true;
		playerData[8]["positiveDirection"] = true;
		playerData[8]["deltaX"] = 3.196477f;
		playerData[8]["deltaZ"] = -51.31569f;
		playerData[8]["yRot"] = 90f;
		playerData[8]["deltaAngle"] = 90f;
		playerData[8]["moveAxis"] = "X";
		
		playerData.Add(new System.Collections.Hashtable());
		
		/* 9 */
		playerData[9].Clear();
		playerData[9]["position"] = new Vector3(353.0294f, 16.58802f, -51.31569f);
		playerData[9]["rotation"] = new Vector3(0f, 90.00001f, 0f);
		playerData[9]["fw"] = true;
		playerData[9]["positiveDirection"] = true;
		playerData[9]["deltaX"] = 3.196477f;
		playerData[9]["deltaZ"] = -51.31569f;
		playerData[9]["yRot"] = 90f;
		// deltaAngle stays 90 on every entry here, matching the X axis each one uses.
		playerData[9]["deltaAngle"] = 90f;
		playerData[9]["moveAxis"] = "X";
	}

}
