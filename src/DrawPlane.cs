/*
 * Builds a mesh that copies the active terrain's heightmap and renders it with mat. It adds its
 * own MeshFilter and MeshRenderer at Start and needs Terrain.activeTerrain to exist.
 */
using UnityEngine;

public class DrawPlane : MonoBehaviour {

	Mesh mesh;
	public Material mat;
	// Use this for initialization
	void Start () {
		gameObject.AddComponent<MeshFilter>();
		gameObject.AddComponent<MeshRenderer>();
		mesh = GetComponent<MeshFilter>().mesh;
		mesh.Clear();	
		// 32-bit indices allow more than 65535 vertices, for example a resolution of 513 gives
		// 263169.
		mesh.indexFormat = UnityEngine.Rendering.IndexFormat.UInt32;
		TerrainData ter = Terrain.activeTerrain.terrainData;
		int rSize = ter.heightmapResolution;
		Vector3[] vertice  = new Vector3[rSize*rSize];
		Vector2[] uvMap  = new Vector2[rSize*rSize];
		// Each cell between four samples becomes two triangles of 3 indices. With rSize 3 there
		// are 9 vertices, 4 cells and 24 indices.
		int[] triangles  = new int[(rSize-1)*(rSize-1)*6];
        for (int x=0;x<rSize;x++){
        	for (int z=0;z<rSize;z++){
				// Vertices sit 2 units apart whatever the terrain size, and the height is sampled
				// at heightmap coordinate (z,x).
				vertice[x+z*rSize]= new Vector3(z*2 ,0 ,x*2);
				vertice[x+z*rSize].y = ter.GetHeight(z,x);
				uvMap[x+z*rSize] = new Vector2((float)z/rSize,(float)x/rSize); 			
        	}
    	}  	
    	for (int i=0;i<rSize-1;i++){
    		for (int j=0;j<rSize-1;j++){
    			// For cell (i,j), the first triangle joins corners (i+1,j+1), (i,j) and (i,j+1).
    			// The second joins (i+1,j+1), (i+1,j) and (i,j).
    			triangles [(i+(j*(rSize-1)))*6] = (j+1 + (i+1)*(rSize));
				triangles [(i+(j*(rSize-1)))*6+1] = (j + i*(rSize));
				triangles [(i+(j*(rSize-1)))*6+2] = (j+1 + (i*(rSize)));
				triangles [(i+(j*(rSize-1)))*6+3] = (j+1 + (i+1)*(rSize));
				triangles [(i+(j*(rSize-1)))*6+4] = (j + (i+1)*(rSize)); 
				triangles [(i+(j*(rSize-1)))*6+5] = (j + i*(rSize)); 
    		}
    	}
        mesh.vertices = vertice;
		mesh.uv = uvMap;
		mesh.triangles = triangles;
		mesh.RecalculateBounds();			
		GetComponent<Renderer>().material = mat;
	}
}
