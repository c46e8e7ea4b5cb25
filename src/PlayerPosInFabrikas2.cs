/*
 * Fills the inherited playerData collection with one Hashtable of spawn settings per checkpoint
 * for this level, eleven in all, when Unity wakes the component. Awake appends a table, then
 * writes nine string keys into it, so checkpoint n sits at index n and index 0 stays empty. Every
 * entry here moves along X at z = -51.26943 with deltaX fixed at 104.5386; only the position's x
 * and y and the facing change between entries. Readers elsewhere must use the same key strings and
 * unbox each value to the type stored here.
 */
using UnityEngine;

public class PlayerPosInFabrikas2 : PlayerPositions{

	/// <summary>
	/// Unity calls Awake once when the object loads, before Start runs on objects loaded with it,
	/// so the tables exist before those Start methods can read them; the indices assume playerData
	/// is empty on entry, since anything already in it would shift every checkpoint by one.
	/// </summary>
	private void Awake()
	{
		// Two tables go in first: index 0 is never written and only pads the collection so that
		// checkpoint 1 lives at index 1.
		playerData.Add(new System.Collections.Hashtable());
		playerData.Add(new System.Collections.Hashtable());
		
		/* 1 */
		playerData[1].Clear();
		// Values are boxed into the Hashtable, so a reader must unbox to the exact stored type:
		// Vector3 here, bool for fw and positiveDirection, float for the numbers and string for
		// moveAxis; unboxing deltaX as double, for example, throws.
		playerData[1]["position"] = new Vector3(135.9242f, 7.607261f, -51.26943f);
		playerData[1]["rotation"] = new Vector3(0f, 270f, 0f);
		// Across these entries fw is false whenever yRot is 270 and true whenever yRot is 90, with
		// positiveDirection true throughout.
		playerData[1]["fw"] = false;
		playerData[1]["positiveDirection"] = true;
		playerData[1]["deltaX"] = 104.5386f;
		playerData[1]["deltaZ"] = -51.26943f;
		playerData[1]["yRot"] = 270f;
		playerData[1]["deltaAngle"] = 90f;
		playerData[1]["moveAxis"] = "X";

		// Each Add must come before its index is used, because playerData[2] does not exist until
		// this third table is appended.
		playerData.Add(new System.Collections.Hashtable());
		
		/* 2 */
		playerData[2].Clear();
		playerData[2]["position"] = new Vector3(102.7979f, -7.54615f, -51.26943f);
		playerData[2]["rotation"] = new Vector3(0f, 270f, 0f);
		playerData[2]["fw"] = false;
		playerData[2]["positiveDirection"] = true;
		playerData[2]["deltaX"] = 104.5386f;
		playerData[2]["deltaZ"] = -51.26943f;
		playerData[2]["yRot"] = 270f;
		playerData[2]["deltaAngle"] = 90f;
		playerData[2]["moveAxis"] = "X";
		
		playerData.Add(new System.Collections.Hashtable());
		
		/* 3 */
		playerData[3].Clear();
		playerData[3]["position"] = new Vector3(86.96503f, -7.639071f, -51.26943f);
		playerData[3]["rotation"] = new Vector3(0f, 270f, 0f);
		playerData[3]["fw"] = false;
		playerData[3]["positiveDirection"] = true;
		playerData[3]["deltaX"] = 104.5386f;
		playerData[3]["deltaZ"] = -51.26943f;
		playerData[3]["yRot"] = 270f;
		playerData[3]["deltaAngle"] = 90f;
		playerData[3]["moveAxis"] = "X";
		
		playerData.Add(new System.Collections.Hashtable());
		
		/* 4 */
		playerData[4].Clear();
		playerData[4]["position"] = new Vector3(149.4492f, -7.559738f, -51.26943f);
		// rotation.y is stored as 90.00001 while yRot holds 90, so an exact equality test between
		// the two is false.
		playerData[4]["rotation"] = new Vector3(0f, 90.00001f, 0f);
		playerData[4]["fw"] = true;
		playerData[4]["positiveDirection"] = true;
		playerData[4]["deltaX"] = 104.5386f;
		playerData[4]["deltaZ"] = -51.26943f;
		playerData[4]["yRot"] = 90f;
		playerData[4]["deltaAngle"] = 90f;
		playerData[4]["moveAxis"] = "X";
		
		playerData.Add(new System.Collections.Hashtable());
		
		/* 5 */
		playerData[5].Clear();
		playerData[5]["position"] = new Vector3(154.2681f, -3.526368f, -51.26943f);
		playerData[5]["rotation"] = new Vector3(0f, 90.00001f, 0f);
		playerData[5]["fw"] = true;
		playerData[5]["positiveDirection"] = true;
		playerData[5]["deltaX"] = 104.5386f;
		playerData[5]["deltaZ"] = -51.26943f;
		playerData[5]["yRot"] = 90f;
		playerData[5]["deltaAngle"] = 90f;
		playerData[5]["moveAxis"] = "X";
		
		playerData.Add(new System.Collections.Hashtable());
		
		/* 6 */
		playerData[6].Clear();
		playerData[6]["position"] = new Vector3(149.5962f, 17.84735f, -51.26943f);
		playerData[6]["rotation"] = new Vector3(0f, 90.00001f, 0f);
		playerData[6]["fw"] = true;
		playerData[6]["positiveDirection"] = true;
		playerData[6]["deltaX"] = 104.5386f;
		playerData[6]["deltaZ"] = -51.26943f;
		playerData[6]["yRot"] = 90f;
		playerData[6]["deltaAngle"] = 90f;
		playerData[6]["moveAxis"] = "X";
		
		playerData.Add(new System.Collections.Hashtable());
		
		/* 7 */
		playerData[7].Clear();
		playerData[7]["position"] = new Vector3(190.8085f, 7.536979f, -51.26943f);
		playerData[7]["rotation"] = new Vector3(0f, 270f, 0f);
		playerData[7]["fw"] = false;
		playerData[7]["positiveDirection"] = true;
		playerData[7]["deltaX"] = 104.5386f;
		playerData[7]["deltaZ"] = -51.26943f;
		playerData[7]["yRot"] = 270f;
		playerData[7]["deltaAngle"] = 90f;
		playerData[7]["moveAxis"] = "X";
		
		playerData.Add(new System.Collections.Hashtable());
		
		/* 8 */
		playerData[8].Clear();
		playerData[8]["position"] = new Vector3(198.2627f, 17.86459f, -51.26943f);
		playerData[8]["rotation"] = new Vector3(0f, 90.00001f, 0f);
		playerData[8]["fw"] = true;
		playerData[8]["positiveDirection"] = true;
		playerData[8]["deltaX"] = 104.5386f;
		playerData[8]["deltaZ"] = -51.26943f;
		playerData[8]["yRot"] = 90f;
		playerData[8]["deltaAngle"] = 90f;
		playerData[8]["moveAxis"] = "X";
		
		playerData.Add(new System.Collections.Hashtable());
		
		/* 9 */
		playerData[9].Clear();
		playerData[9]["position"] = new Vector3(221.6904f, 17.82384f, -51.26943f);
		playerData[9]["rotation"] = new Vector3(0f, 90.00001f, 0f);
		playerData[9]["fw"] = true;
		playerData[9]["positiveDirection"] = true;
		playerData[9]["deltaX"] = 104.5386f;
		playerData[9]["deltaZ"] = -51.26943f;
		playerData[9]["yRot"] = 90f;
		playerData[9]["deltaAngle"] = 90f;
		playerData[9]["moveAxis"] = "X";
		
		playerData.Add(new System.Collections.Hashtable());
		
		/* 10 */
		playerData[10].Clear();
		playerData[10]["position"] = new Vector3(250.9784f, 19.71502f, -51.26943f);
		playerData[10]["rotation"] = new Vector3(0f, 90.00001f, 0f);
		playerData[10]["fw"] = true;
		playerData[10]["positiveDirection"] = true;
		playerData[10]["deltaX"] = 104.5386f;
		playerData[10]["deltaZ"] = -51.26943f;
		playerData[10]["yRot"] = 90f;
		playerData[10]["deltaAngle"] = 90f;
		playerData[10]["moveAxis"] = "X";
		
		playerData.Add(new System.Collections.Hashtable());
		
		/* 11 */
		playerData[11].Clear();
		playerData[11]["position"] = new Vector3(257.1383f, 27.94746f, -51.26943f);
		playerData[11]["rotation"] = new Vector3(0f, 90.00001f, 0f);
		playerData[11]["fw"] = true;
		playerData[11]["positiveDirection"] = true;
		playerData[11]["deltaX"] = 104.5386f;
		playerData[11]["deltaZ"] = -51.26943f;
		playerData[11]["yRot"] = 90f;
		playerData[11]["deltaAngle"] = 90f;
		// Checkpoint 11 is the last, so playerData ends with twelve entries and index 12 or above
		// falls outside it.
		playerData[11]["moveAxis"] = "X";
	}

}
