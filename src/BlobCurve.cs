/*
 * Builds a flat ring-shaped strip mesh around the object from a list of radii, one per evenly
 * spaced angle; BlobShape passes its radii to Init. Between neighbouring radii the radius is eased
 * with MathUtils.CosInterpolate over segments steps. Each sample gives an inner and an outer
 * vertex, depth units inside and outside the curve. Consecutive vertex pairs are joined into
 * quads, and one extra pair at angle 0 closes the ring.
 */
using UnityEngine;

[RequireComponent (typeof (MeshFilter))]
[RequireComponent (typeof (MeshRenderer))]
public class BlobCurve : MonoBehaviour
{
	public float depth = 3;
	public float _Scale = 1;
	
// Use this for initialization
	public void Init (float[] positions, int numPoints, int segments)
	{
		MeshFilter f = GetComponent<MeshFilter>();
		// An existing shared mesh is reused and overwritten; a new one is made only when the
		// filter has none.
		Mesh m = f.sharedMesh;
		if (m == null)
		{
			m = new Mesh();
		}

		// Example: 6 points and 8 segments give 48 pieces, 98 vertices (one inner/outer pair per
		// sample plus the closing pair) and 288 triangle indices.
		int numPieces = numPoints * segments;
		
		Vector3[] verts = new Vector3[(numPieces+1)*2];
		int[] tris = new int[numPieces*6];
		Vector2[] uvs = new Vector2[(numPieces+1)*2];
		Vector3[] normals = new Vector3[(numPieces+1)*2];
		
		float intervalStep = 1.0f / segments;
		
		int c = 0;
		Vector3 d;
		
		float x = 0;
		float y = 0;
		float a = 0;
		float b = 0;

		for (int p = 0; p < numPoints; ++p)
		{
			// get the i and i+1 distances
			float dist = positions[p];
			// Wraps so the last point eases back toward the first radius.
			float nextDist = positions[(p+1) % numPoints];
			
			a = (p * Mathf.PI*2) / numPoints;
			
			for (float interval = 0; interval < 1; interval += intervalStep)
			{
				// b spans one point's share of the circle. With 6 points, p = 1 and interval 0.5
				// give a = π/3 and b = π/6, so the sample sits at π/2.
				b = (interval * Mathf.PI*2) / numPoints;
				
				float tmpDist = MathUtils.CosInterpolate(dist, nextDist, interval);
				x = Mathf.Cos(a + b) * tmpDist;
				y = Mathf.Sin(a + b) * tmpDist;
				
				d = new Vector3(x, y);
				
				// Offsets along the radial direction in world space, then converts back to local
				// space, so the strip extends depth on each side of the curve. A zero radius gives
				// a zero direction and puts both vertices at the centre.
				verts[c] = transform.InverseTransformPoint(this.transform.position + d - (d.normalized * depth));
				
				verts[c+1] = transform.InverseTransformPoint(this.transform.position + d + (d.normalized * depth));
				
				normals[c] = Vector3.back;
				normals[c+1] = Vector3.back;
				
				// u stays at p * _Scale for every sample of a point, and v is 1 on the inner edge
				// and 0 on the outer.
				uvs[c] = new Vector2(p * _Scale, 1);
				uvs[c+1] = new Vector2(p * _Scale, 0);
				
				c += 2;
			}
		}
		// Closing pair at angle 0 with the first radius, matching the first sample so the strip
		// meets itself.
		x = Mathf.Cos(0) * positions[0];
		y = Mathf.Sin(0) * positions[0];
		d = new Vector3(x, y);
		verts[c] = transform.InverseTransformPoint(this.transform.position + d - (d.normalized * depth));
				verts[c+1] = transform.InverseTransformPoint(this.transform.position + d + (d.normalized * depth));
				normals[c] = Vector3.back;
				normals[c+1] = Vector3.back;
				
				uvs[c] = new Vector2((Mathf.PI*2)*_Scale, 1);
				uvs[c+1] = new Vector2((Mathf.PI*2)*_Scale, 0);

		int t = 0;
		for (int steps = 0; steps < numPieces; ++steps)
		{
			// Each piece makes two triangles from one sample's inner/outer pair (2s, 2s+1) and the
			// next sample's pair (2s+2, 2s+3).
			tris[t++] = (steps*2);
			tris[t++] = (steps*2)+2;
			tris[t++] = (steps*2)+1;
			
			tris[t++] = (steps*2)+2;
			tris[t++] = (steps*2)+3;
			tris[t++] = (steps*2)+1;
		}
		
	
		// Vertices are assigned before triangles so Unity checks the new indices against the new
		// vertex array.
		m.vertices = verts;
		m.normals = normals;
		m.triangles = tris;
		m.uv = uvs;
		
		f.sharedMesh = m;
	}

	// oscillation = A1 * cos(B1 * x + C1) + D1
	// add each oscillation to the circle's position
	Vector3 OffsetForStep (float i, float a1, float a2, float b1, float b2, float c1, float c2, float d1, float d2, float radius)
	{
		float a = a1 * Mathf.Cos(b1 * i + c1) + d1;
		float b = a1 * Mathf.Sin(b1 * i + c1) + d1;
		float c = a2 * Mathf.Cos(b2 * i + c2) + d2;
		float g = a2 * Mathf.Sin(b2 * i + c2) + d2;
		float x = radius * Mathf.Cos(i) + a + c;
		float y = radius * Mathf.Sin(i) + b + g;
	
		return new Vector3(x, y, 0);
	}

	// derivOscillation = -A1 * B1 * sin(B1 * x + C1)
	Vector3 DerivOffsetForStep (float i, float a1, float a2, float b1, float b2, float c1, float c2, float d1, float d2, float radius)
	{
		float a = -a1 * b1 * Mathf.Sin(b1 * i + c1);
		float b = a1 * b1 * Mathf.Cos(b1 * i + c1);
		float c = -a2 * b2 * Mathf.Sin(b2 * i + c2);
		float g = a2 * b2 * Mathf.Cos(b2 * i + c2);
		float x = -radius * Mathf.Sin(i) + a + c;
		float y = radius * Mathf.Cos(i) + b + g;
		
		return new Vector3(x, y, 0);
	}
}
