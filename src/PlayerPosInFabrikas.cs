using UnityEngine;
using System.Collections;

public class PlayerPosInFabrikas : PlayerPositions
{
	void Awake ()
	{
		playerData.Add (new Hashtable()); // place "0" in the first element in order to make rest consistent to the positions of the doors on both sides
		
		playerData.Add (new Hashtable()); // 1. Left Wing, coming from Tower, top plat
		int index = 1;
		playerData[index].Clear();
		playerData[index].Add ("position", new Vector3 (140.8213f, 19.88276f, -51.26943f));
		playerData[index].Add ("rotation", new Vector3 (0f, 90.00001f, 0f));
		playerData[index].Add ("fw", true);
		playerData[index].Add ("positiveDirection", true);
		// relatives to exit door position
		playerData[index].Add ("deltaX", 103.51117f);      // pos_enter_X - pos_exit_X
		playerData[index].Add ("deltaZ", -51.26943f);      // pos_enter_Z,  Y stays the same
		playerData[index].Add ("yRot", 90f);      // from door POS angle Y 
		playerData[index].Add ("deltaAngle", 90f); // difference of line of door POS from X axis and line of door EXIT form X axis
		playerData[index].Add ("moveAxis", "X"); // "X" or "Z"
		
		playerData.Add (new Hashtable()); // 2. Left wing, top plat
		index = 2;
		playerData[index].Clear();
		playerData[index].Add ("position", new Vector3 (146.6604f, 24.32292f, -51.26943f));
		playerData[index].Add ("rotation", new Vector3 (0f, 90.00001f, 0f));
		playerData[index].Add ("fw", true);
		playerData[index].Add ("positiveDirection", true);
		// relatives to exit door position
		playerData[index].Add ("deltaX", 103.51117f);      // pos_enter_X - pos_exit_X
		playerData[index].Add ("deltaZ", -51.26943f);      // pos_enter_Z,  Y stays the same
		playerData[index].Add ("yRot", 90f);      // from door POS angle Y 
		playerData[index].Add ("deltaAngle", 90f); // difference of line of door POS from X axis and line of door EXIT form X axis
		playerData[index].Add ("moveAxis", "X"); // "X" or "Z"
		
		playerData.Add (new Hashtable()); // 3. Left wing plat
		index = 3;
		playerData[index].Clear();
		playerData[index].Add ("position", new Vector3 (161.6867f, 22.11273f, -51.26943f));
		playerData[index].Add ("rotation", new Vector3 (0f, 270f, 0f));
		playerData[index].Add ("fw", false);
		playerData[index].Add ("positiveDirection", true);
		// relatives to exit door position
		playerData[index].Add ("deltaX", 103.51117f);      // pos_enter_X - pos_exit_X
		playerData[index].Add ("deltaZ", -51.26943f);      // pos_enter_Z,  Y stays the same
		playerData[index].Add ("yRot", 270f);      // from door POS angle Y 
		playerData[index].Add ("deltaAngle", 90f); // difference of line of door POS from X axis and line of door EXIT form X axis
		playerData[index].Add ("moveAxis", "X"); // "X" or "Z"
		
		playerData.Add (new Hashtable()); // 4. Left wing, rotating door
		index = 4;
		playerData[index].Clear();
		playerData[index].Add ("position", new Vector3 (167.835f, 45.89791f, -51.26943f));
		playerData[index].Add ("rotation", new Vector3 (0f, 90.00001f, 0f));
		playerData[index].Add ("fw", true);
		playerData[index].Add ("positiveDirection", true);
		// relatives to exit door position
		playerData[index].Add ("deltaX", 103.51117f);      // pos_enter_X - pos_exit_X
		playerData[index].Add ("deltaZ", -51.26943f);      // pos_enter_Z,  Y stays the same
		playerData[index].Add ("yRot", 90f);      // from door POS angle Y 
		playerData[index].Add ("deltaAngle", 90f); // difference of line of door POS from X axis and line of door EXIT form X axis
		playerData[index].Add ("moveAxis", "X"); // "X" or "Z"
		
		playerData.Add (new Hashtable()); // 5. Left wing
		index = 5;
		playerData[index].Clear();
		playerData[index].Add ("position", new Vector3 (192.2923f, 54.17039f, -51.26943f));
		playerData[index].Add ("rotation", new Vector3 (0f, 90.00001f, 0f));
		playerData[index].Add ("fw", true);
		playerData[index].Add ("positiveDirection", true);
		// relatives to exit door position
		playerData[index].Add ("deltaX", 103.51117f);      // pos_enter_X - pos_exit_X
		playerData[index].Add ("deltaZ", -51.26943f);      // pos_enter_Z,  Y stays the same
		playerData[index].Add ("yRot", 90f);      // from door POS angle Y 
		playerData[index].Add ("deltaAngle", 90f); // difference of line of door POS from X axis and line of door EXIT form X axis
		playerData[index].Add ("moveAxis", "X"); // "X" or "Z"
		
		playerData.Add (new Hashtable()); // 6. Left wing
		index = 6;
		playerData[index].Clear();
		playerData[index].Add ("position", new Vector3 (158.5219f, 64.42053f, -51.26943f));
		playerData[index].Add ("rotation", new Vector3 (0f, 90.00001f, 0f));
		playerData[index].Add ("fw", true);
		playerData[index].Add ("positiveDirection", true);
		// relatives to exit door position
		playerData[index].Add ("deltaX", 103.51117f);      // pos_enter_X - pos_exit_X
		playerData[index].Add ("deltaZ", -51.26943f);      // pos_enter_Z,  Y stays the same
		playerData[index].Add ("yRot", 90f);      // from door POS angle Y 
		playerData[index].Add ("deltaAngle", 90f); // difference of line of door POS from X axis and line of door EXIT form X axis
		playerData[index].Add ("moveAxis", "X"); // "X" or "Z"
		
		playerData.Add (new Hashtable()); // 7. Right wing, really "mezonín" level
		index = 7;
		playerData[index].Clear();
		playerData[index].Add ("position", new Vector3 (158.8658f, 74.53376f, -51.26943f));
		playerData[index].Add ("rotation", new Vector3 (0f, 270f, 0f));
		playerData[index].Add ("fw", false);
		playerData[index].Add ("positiveDirection", true);
		// relatives to exit door position
		playerData[index].Add ("deltaX", 103.51117f);      // pos_enter_X - pos_exit_X
		playerData[index].Add ("deltaZ", -51.26943f);      // pos_enter_Z,  Y stays the same
		playerData[index].Add ("yRot", 270f);      // from door POS angle Y 
		playerData[index].Add ("deltaAngle", 90f); // difference of line of door POS from X axis and line of door EXIT form X axis
		playerData[index].Add ("moveAxis", "X"); // "X" or "Z"
		
		playerData.Add (new Hashtable()); // 8. Right wing, top plat
		index = 8;
		playerData[index].Clear();
		playerData[index].Add ("position", new Vector3 (220.7865f, 64.46689f, -51.26943f));
		playerData[index].Add ("rotation", new Vector3 (0f, 90.00001f, 0f));
		playerData[index].Add ("fw", true);
		playerData[index].Add ("positiveDirection", true);
		// relatives to exit door position
		playerData[index].Add ("deltaX", 103.51117f);      // pos_enter_X - pos_exit_X
		playerData[index].Add ("deltaZ", -51.26943f);      // pos_enter_Z,  Y stays the same
		playerData[index].Add ("yRot", 90f);      // from door POS angle Y 
		playerData[index].Add ("deltaAngle", 90f); // difference of line of door POS from X axis and line of door EXIT form X axis
		playerData[index].Add ("moveAxis", "X"); // "X" or "Z"
		
		playerData.Add (new Hashtable()); // 9. Right wing plat
		index = 9;
		playerData[index].Clear();
		playerData[index].Add ("position", new Vector3 (181.1906f, 45.9312f, -51.26943f));
		playerData[index].Add ("rotation", new Vector3 (0f, 270f, 0f));
		playerData[index].Add ("fw", false);
		playerData[index].Add ("positiveDirection", true);
		// relatives to exit door position
		playerData[index].Add ("deltaX", 103.51117f);      // pos_enter_X - pos_exit_X
		playerData[index].Add ("deltaZ", -51.26943f);      // pos_enter_Z,  Y stays the same
		playerData[index].Add ("yRot", 270f);      // from door POS angle Y 
		playerData[index].Add ("deltaAngle", 90f); // difference of line of door POS from X axis and line of door EXIT form X axis
		playerData[index].Add ("moveAxis", "X"); // "X" or "Z"
		
		playerData.Add (new Hashtable()); // 10. Right wing
		index = 10;
		playerData[index].Clear();
		playerData[index].Add ("position", new Vector3 (254.2589f, 60.42299f, -51.26943f));
		playerData[index].Add ("rotation", new Vector3 (0f, 90.00001f, 0f));
		playerData[index].Add ("fw", true);
		playerData[index].Add ("positiveDirection", true);
		// relatives to exit door position
		playerData[index].Add ("deltaX", 103.51117f);      // pos_enter_X - pos_exit_X
		playerData[index].Add ("deltaZ", -51.26943f);      // pos_enter_Z,  Y stays the same
		playerData[index].Add ("yRot", 90f);      // from door POS angle Y 
		playerData[index].Add ("deltaAngle", 90f); // difference of line of door POS from X axis and line of door EXIT form X axis
		playerData[index].Add ("moveAxis", "X"); // "X" or "Z"
		
		playerData.Add (new Hashtable()); // 11. Right wing
		index = 11;
		playerData[index].Clear();
		playerData[index].Add ("position", new Vector3 (289.4071f, 64.465f, -51.26943f));
		playerData[index].Add ("rotation", new Vector3 (0f, 90.00001f, 0f));
		playerData[index].Add ("fw", true);
		playerData[index].Add ("positiveDirection", true);
		// relatives to exit door position
		playerData[index].Add ("deltaX", 103.51117f);      // pos_enter_X - pos_exit_X
		playerData[index].Add ("deltaZ", -51.26943f);      // pos_enter_Z,  Y stays the same
		playerData[index].Add ("yRot", 90f);      // from door POS angle Y 
		playerData[index].Add ("deltaAngle", 90f); // difference of line of door POS from X axis and line of door EXIT form X axis
		playerData[index].Add ("moveAxis", "X"); // "X" or "Z"
		
		playerData.Add (new Hashtable()); // 12. Tower, top plat
		index = 12;
		playerData[index].Clear();
		playerData[index].Add ("position", new Vector3 (305.4692f, 64.37207f, -51.26943f));
		playerData[index].Add ("rotation", new Vector3 (0f, 90.00001f, 0f));
		playerData[index].Add ("fw", true);
		playerData[index].Add ("positiveDirection", true);
		// relatives to exit door position
		playerData[index].Add ("deltaX", 103.51117f);      // pos_enter_X - pos_exit_X
		playerData[index].Add ("deltaZ", -51.26943f);      // pos_enter_Z,  Y stays the same
		playerData[index].Add ("yRot", 90f);      // from door POS angle Y 
		playerData[index].Add ("deltaAngle", 90f); // difference of line of door POS from X axis and line of door EXIT form X axis
		playerData[index].Add ("moveAxis", "X"); // "X" or "Z"
	}
}
