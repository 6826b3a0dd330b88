using UnityEngine;
using ProBuilder2.Common;

/// <summary>
/// Moves a sphere along a Perlin-noise path and colours the plane face nearest to it blue.
/// </summary>
public class HighlightNearestFace : MonoBehaviour
{
	pb_Object target;
	pb_Face nearest;

	// Width of the planes to create
	public float travel = 50f;

	// how fast the perlin sphere should float
	public float speed = .2f;

	void Start()
	{
		// create a plane using ProBuilder
		target = pb_ShapeGenerator.PlaneGenerator(travel, travel, 25, 25, Axis.Up, false);

		// set the material to default Diffuse
		target.SetFaceMaterial(target.faces, pb_Constant.DefaultMaterial);

		// PerlinNoise returns roughly 0 to 1, so the sphere's x and z span about 0 to travel (0 to
		// 50). The half-width offset lines the plane up with that range.
		target.transform.position = new Vector3(travel * .5f, 0f, travel * .5f);

		// just in case the plane generator was changed to return a poly shape
		target.ToMesh();

		// pb_Object serializes vertices, pb_MeshImporter does most of the actual conversion
		// to an actual unity mesh.
		target.Refresh(RefreshMask.All);

		// finally setup the camera position so we can see the plane
		Camera cam = Camera.main;
		cam.transform.position = new Vector3(25f, 40f, 0f);
		cam.transform.localRotation = Quaternion.Euler(new Vector3(65, 0, 0));
	}

	void Update()
	{
		// fly in a radial pattern listening to unity's perlin noise. this creates a fly
		// pattern that dips and rises
		float t = Time.time * speed;

		// store our position so that it can be converted to local space of the target object
		Vector3 floatingLocation = new Vector3(Mathf.PerlinNoise(t, t) * travel, 2f, Mathf.PerlinNoise((t + 1f), (t + 1f)) * travel);

		// actually move the sphere
		transform.position = floatingLocation;

		// sometimes scripts begin executing before Awake() is even called on some
		// objects.
		if (target == null)
		{
			Debug.LogWarning("Missing the ProBuilder Mesh target!");
			return;
		}

		// convert from world space to the target object
		Vector3 translatedPos = target.transform.InverseTransformPoint(transform.position);

		// reset the last face hit to white
		if (nearest != null)
			target.SetFaceColor(nearest, Color.white);

		// loop through all the faces on the plane and check to see which one is closest
		// to the sphere
		int len = target.faces.Length;
		// Starting at infinity means the first face always wins the first comparison.
		float min = float.PositiveInfinity;
		// Seeding with face 0 keeps nearest non-null, but it needs at least one face or the index
		// throws.
		nearest = target.faces[0];
		for (int i = 0; i < len; i++)
		{
			float d = Vector3.Distance(translatedPos, FaceCenter(target, target.faces[i]));

			// Strict less-than keeps the earlier face when two are equally close.
			if (d < min)
			{
				min = d;
				nearest = target.faces[i];
			}
		}

		// set the face color
		target.SetFaceColor(nearest, Color.blue);

		// apply it to the quad.  ToMesh() isn't necessary because we aren't adding or
		// removing faces/vertices.
		target.RefreshColors();
	}

	/**
	 * Get the face center
	 */
	Vector3 FaceCenter(pb_Object pb, pb_Face face)
	{
		Vector3[] v = pb.vertices;
		Vector3 p = Vector3.zero;
		foreach (int i in face.distinctIndices)
		{
			p.x += v[i].x;
			p.y += v[i].y;
			p.z += v[i].z;
		}

		// Mean of the distinct vertices, so a quad's four corners give its centre. An empty index
		// list would divide by zero.
		float c = face.distinctIndices.Length;
		p.x /= c;
		p.y /= c;
		p.z /= c;

		return p;
	}
}
