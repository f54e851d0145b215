/*
 * Builds box-shaped wall objects. Each wall gets a 24-vertex cube mesh with hard-edged faces,
 * sized from the wall definition and the fixed wall height, plus a matching box collider and a
 * material shared by every instance. The triangle, normal and UV arrays are built once per
 * instance and reused; only the vertices change per wall.
 */
using UnityEngine;

public class WallMeshFactory : IWallMeshFactory {
	//Componemnts for the mesh
	private int[] meshTriangles;
	/// <summary>
	/// Built on the first createWallMesh and reused for every later wall of this instance, since
	/// they do not depend on wall size.
	/// </summary>
	private Vector3[] meshNormals;
	private Vector2[] UVS;

	//Mesh building properties
	private static Material wallMaterial;
	private float wallHeight;
	private float positionY;

	private string materialPath = "Materials/MarbleTiles0152_1_S";


	public WallMeshFactory(float wallHeight) {
		this.wallHeight = wallHeight;
		if (wallMaterial == null) {
			wallMaterial = Resources.Load(materialPath) as Material;
		}
	}

	public WallMeshFactory(float wallHeight, float positionY) {
		this.wallHeight = wallHeight;
		this.positionY = positionY;
		if (wallMaterial == null) {
			wallMaterial = Resources.Load(materialPath) as Material;
		}
	}

	/// <summary>
	/// Sets the position of the wall Y to the ground
	/// </summary>
	/// <param name="positionY">Position y.</param>
	public void setPositionY (float positionY) {
		this.positionY = positionY;
	}

	/// <summary>
	/// Creates a new wall design
	/// </summary>
	/// <param name="wallDefinition">Wall definition.</param>
	public GameObject createWallMesh (IWallDefinition wallDefinition) {
		// Fills the cached arrays if this is the first wall.
		createCubeDefinition ();
		GameObject wallObject = new GameObject ();
		wallObject.transform.position= getCenterFromPivot(new Vector3 (wallDefinition.getPosition ().x, positionY, wallDefinition.getPosition ().y), wallDefinition.getWidth (), wallDefinition.getHeight (), wallHeight);

		BoxCollider boxCollider = wallObject.AddComponent<BoxCollider> ();
		// The collider size is in local space and matches the mesh extents: definition width on x,
		// wall height on y, definition height on z.
		boxCollider.size = new Vector3 (wallDefinition.getWidth (), wallHeight, wallDefinition.getHeight ());

		Renderer rend = wallObject.AddComponent<MeshRenderer> ();
		rend.material = wallMaterial;
		
		MeshFilter filter = wallObject.AddComponent<MeshFilter> ();
		// Reading filter.mesh gives this new filter a mesh of its own, so each wall has separate
		// geometry.
		Mesh mesh = filter.mesh;
		mesh.Clear();
		// The vertices are centred on the origin, which is why the object itself was moved to the
		// box centre above.
		mesh.vertices = getMeshVertices(wallDefinition.getWidth(), wallDefinition.getHeight(), wallHeight);
		mesh.normals = meshNormals;
		mesh.uv = UVS;
		// Triangles are set after the vertices, so every index refers to one of the 24 vertices
		// already assigned.
		mesh.triangles = meshTriangles;
		mesh.RecalculateBounds();
		mesh.Optimize ();
		return wallObject;
	}

	/// <summary>
	/// Creates the cube definition.
	/// </summary>
	private void createCubeDefinition () {
		if (meshTriangles == null) {
			meshTriangles = getWallTriangles ();
		}
		if (meshNormals == null) {
			meshNormals = getWallNormals ();
		}
		if (UVS == null) {
			UVS = getUVs ();
		}
	}

	/// <summary>
	/// Gets the mesh triangles for a wall
	/// </summary>
	/// <returns>The wall triangles.</returns>
	private static int[] getWallTriangles () {

		// Each face uses four consecutive vertices, split into the triangles (3,1,0) and (3,2,1)
		// of its block, with six faces in all.
		return new int [] {  
			3, 1, 0,
			3, 2, 1,	
			7, 5, 4,
			7, 6, 5,
			11, 9, 8,
			11, 10, 9,
			15, 13, 12,
			15, 14, 13,
			19, 17, 16,
			19, 18, 17,
			23, 21, 20,
			23, 22, 21
		};

	}
	private static Vector3[] getWallNormals () {
		Vector3 up = Vector3.up;
		Vector3 down = Vector3.down;
		Vector3 forward = Vector3.forward;
		Vector3 back = Vector3.back;
		Vector3 left = Vector3.left;
		Vector3 right = Vector3.right;

		// One normal per face, repeated for its four vertices in vertex order (bottom, left, +z,
		// -z, right, top), which keeps the edges hard.
		Vector3[] normales = new Vector3 [] {
			down, down, down, down,             
			left, left, left, left,             
			forward, forward, forward, forward,	   
			back, back, back, back,             
			right, right, right, right,          
			up, up, up, up
		};
		return normales;
	}

	private static Vector2[] getUVs () {
		Vector2 _00 = new Vector2(0f, 0f);
		Vector2 _10 = new Vector2(1f, 0f);
		Vector2 _01 = new Vector2(0f, 1f);
		Vector2 _11 = new Vector2(1f, 1f);


		// Each face maps the whole texture once, so it stretches with the wall's size instead of
		// repeating.
		Vector2[] UVS = new Vector2 [] {
			_11, _01, _00, _10,
			_11, _01, _00, _10,
			_11, _01, _00, _10,
			_11, _01, _00, _10,
			_11, _01, _00, _10,
			_11, _01, _00, _10
		};
		return UVS;
	}

	/// <summary>
	/// length runs along x, height along y and width along z, each centred on the origin; p0 to p3
	/// form the bottom square and p4 to p7 the top.
	/// </summary>
	private static Vector3[] getMeshVertices (float length, float width, float height) {
		Vector3 p0 = new Vector3(-length * .5f, -height * .5f,  width * .5f);
		Vector3 p1 = new Vector3( length * .5f, -height * .5f,  width * .5f);
		Vector3 p2 = new Vector3( length * .5f, -height * .5f, -width * .5f);
		Vector3 p3 = new Vector3(-length * .5f, -height * .5f, -width * .5f);

		Vector3 p4 = new Vector3(-length * .5f,  height * .5f,  width * .5f);
		Vector3 p5 = new Vector3( length * .5f,  height * .5f,  width * .5f);
		Vector3 p6 = new Vector3( length * .5f,  height * .5f, -width * .5f);
		Vector3 p7 = new Vector3(-length * .5f,  height * .5f, -width * .5f);

		Vector3[] vertices = new Vector3[] {
			p0, p1, p2, p3,
			p7, p4, p0, p3,
			p4, p5, p1, p0,
			p6, p7, p3, p2,
			p5, p6, p2, p1,
			p7, p6, p5, p4
		};
		return vertices;
	}

	/// <summary>
	/// Sets the material path.
	/// </summary>
	/// <param name="materialPath">Material path.</param>
	public void setMaterialPath (string materialPath) {
		// Because wallMaterial is static, this swaps the material for the later walls of every
		// instance, not only this one.
		this.materialPath = materialPath;
		// Loaded at once, also when the default failed to load: later constructors use their own path.
		wallMaterial = Resources.Load(materialPath) as Material;
	}

	/// <summary>
	/// Gets the center of the cube from its corner pivot.
	/// </summary>
	private Vector3 getCenterFromPivot (Vector3 position, float length, float width, float height) {
		// The position is the wall's minimum corner, with its bottom at positionY: a wall at (2,
		// 5) of width 4 and height 6, with wall height 3 and positionY 0, gets the centre (4, 1.5,
		// 8).
		return new Vector3 (position.x + length / 2f, position.y + height / 2f, position.z + width / 2f);
	}
}
