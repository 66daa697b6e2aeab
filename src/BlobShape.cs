/*
 * Makes a random rock blob. GenerateValues picks one radius per point between a minimum and
 * maximum distance. Start builds a filled fan mesh from those radii, shares it with the
 * MeshCollider and hands the same radii to the BlobCurve edge strip. Radii come from Initialize
 * with a BlackRockShapes setting, or from Awake when init is set, which also destroys the object
 * after one second. One of these must run before Start, since SetupMesh reads positions.
 */
using UnityEngine;

[RequireComponent (typeof (MeshFilter))]
[RequireComponent (typeof (MeshCollider))]
[RequireComponent (typeof (MeshRenderer))]
public class BlobShape : Destructible
{
	MeshFilter filter;
	public float minRadius = 10;
	public float maxRadius = 30;
	public int subDivisions = 100;

	Vector3[] verts;
	int[] tris;
	Mesh mesh;

	public BlobCurve curve;
	
	float[] positions;
	int numPoints = 6;
	float minDistance = 25;
	float maxDistance = 75;
	/// <summary>
	/// Initialize does not change this, so every blob uses 8 steps between points.
	/// </summary>
	int segments = 8;
	
	float a1, b1, c1, d1, a2, b2, c2, d2, xVal1, yVal1, xVal2, yVal2;
	/// <summary>
	/// Starts at -1 and only grows, so it holds the largest radius picked by any GenerateValues
	/// call on this object.
	/// </summary>
	public float highestDistance = -1;
	public bool init;
	
	public void Initialize(BlackRockShapes shape)
	{
		numPoints = shape.numberOfPoints;
		minDistance = shape.minimumDistance;
		maxDistance = shape.maximumDistance;
		
		GenerateValues();
	}

	// Use this for initialization
	void Awake ()
	{
		if (init)
		{
			numPoints = 5;
			minDistance = 10;
			maxDistance = 30;
		
			GenerateValues();

            Destroy(gameObject, 1f);
		}
	}
	
	void Deactivate()
	{
	}

	void Start ()
	{
		Vector3 p = transform.position;
		// The z of 10 is set before the mesh is built, since vertices are computed relative to the
		// current position.
		p.z = 10;
		transform.position = p;
		SetupMesh();
	}

	void SetupMesh ()
	{
		filter = GetComponent<MeshFilter>();
		mesh = filter.sharedMesh;
		if (mesh == null)
		{
			mesh = new Mesh();
		}
		
		// One centre vertex plus segments samples per point: 6 points give 49 vertices and 48 fan
		// triangles (144 indices).
		int numVerts = numPoints * segments + 1;

		verts = new Vector3[numVerts];
		tris = new int[(numVerts-1)*3];
		Vector3[] normals = new Vector3[numVerts];
		
		int c = 0;
		verts[0] = transform.InverseTransformPoint(transform.position + Vector3.zero);
		normals[0] = Vector3.back;
		c++;
		
		for (int p = 0; p < numPoints; ++p)
		{
			// get the i and i+1 distances
			float dist = positions[p];
			float nextDist = positions[(p+1) % numPoints];
			
			float a = (p * Mathf.PI*2) / numPoints;
			
	        // The next loop steps through the radius of the circle
	        for (float i = 0; i < 1; i += 1.0f/segments)
	        {
				// i is between 0 and 1 while we want to interpolate between the start angle and the end angle
				float b = (i * Mathf.PI*2) / numPoints;
				
	            // find the real radius from the distance we've chosen
	            // and interpolate between the values for our position
				float realRadius = MathUtils.CosInterpolate(dist, nextDist, i);
				
				// Calculate x and y of this point around the circle
	            float x = Mathf.Cos(a + b) * realRadius;
	            float y = Mathf.Sin(a + b) * realRadius;
	
				Vector3 d = new Vector3(x, y, 0);
				
	            verts[c] = transform.InverseTransformPoint(transform.position + d);
				normals[c] = Vector3.back;
				c++;
				
	        }
		}
		
		int t = 0;
		// Makes fan triangle (centre, k+1, k) for each neighbouring rim pair. steps stops at
		// numVerts-3, so steps+2 reaches at most numVerts-1 and the modulo never wraps.
		for (int steps = 0; steps < numVerts-2; ++steps)
		{
			tris[t++] = 0; //centre
			tris[t++] = (steps+2) % numVerts;
			tris[t++] = steps+1;
		}
		// final point is last point with wrap around
		tris[t++] = 0; //centre
		tris[t++] = numVerts-1;
		tris[t++] = 1;
		
		mesh.vertices = verts;
		mesh.normals = normals;
		mesh.triangles = tris;
		filter.sharedMesh = mesh;
		
		// Accessing renderer.material gives this object its own material instance. The shader gets
		// the local-to-world matrix as it is at setup.
		renderer.material.SetMatrix("_WorldMatrix", transform.localToWorldMatrix);
		
		
		MeshCollider col = GetComponent<MeshCollider>();
		col.sharedMesh = mesh;
		
		// Initialize the background curve
		curve.Init (positions, numPoints, segments);
	}

	void GenerateValues ()
	{
		positions = new float[numPoints];
		
		for (var p = 0; p < numPoints; ++p)
		{
			// Random.Range for floats can return either end of the range.
			positions[p] = Random.Range(minDistance, maxDistance);
			if (positions[p] > highestDistance)
				highestDistance = positions[p];
		}
	}
}
