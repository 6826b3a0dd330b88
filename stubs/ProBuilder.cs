// Stand-in for ProBuilder's runtime API: a plane is a grid of quad faces whose colour and material
// are kept per face. Building the Unity mesh is renderer work, left out.
using UnityEngine;

namespace ProBuilder2.Common
{
    public enum Axis
    {
        Up
    }

    public enum RefreshMask
    {
        All
    }

    public static class pb_Constant
    {
        public static readonly Material DefaultMaterial = new Material();
    }

    public class pb_Face
    {
        public int[] distinctIndices;
        public Color color = Color.white;
        public Material material;
    }

    public class pb_Object : MonoBehaviour
    {
        public Vector3[] vertices;
        public pb_Face[] faces;

        public void SetFaceMaterial(pb_Face[] faces, Material material)
        {
            foreach (pb_Face face in faces)
            {
                face.material = material;
            }
        }

        public void SetFaceColor(pb_Face face, Color color)
        {
            face.color = color;
        }

        public void ToMesh()
        {
        }

        public void Refresh(RefreshMask mask)
        {
        }

        public void RefreshColors()
        {
        }
    }

    public static class pb_ShapeGenerator
    {
        /// <summary>
        /// A width by height plane centred on the origin, normal to the axis (up: the xz plane),
        /// cut into (widthCuts + 1) by (heightCuts + 1) quads with four vertices each.
        /// </summary>
        public static pb_Object PlaneGenerator(float width, float height, int widthCuts, int heightCuts, Axis axis, bool smooth)
        {
            int columns = widthCuts + 1, rows = heightCuts + 1;
            float w = width / columns, h = height / rows;
            var vertices = new Vector3[columns * rows * 4];
            var faces = new pb_Face[columns * rows];
            for (int i = 0; i < faces.Length; i++)
            {
                float x = -width / 2 + (i % columns) * w, z = -height / 2 + (i / columns) * h;
                vertices[i * 4] = new Vector3(x, 0, z);
                vertices[i * 4 + 1] = new Vector3(x + w, 0, z);
                vertices[i * 4 + 2] = new Vector3(x, 0, z + h);
                vertices[i * 4 + 3] = new Vector3(x + w, 0, z + h);
                faces[i] = new pb_Face { distinctIndices = new[] { i * 4, i * 4 + 1, i * 4 + 2, i * 4 + 3 } };
            }
            pb_Object pb = new GameObject("Plane").AddComponent<pb_Object>();
            pb.gameObject.AddComponent<MeshRenderer>();
            pb.vertices = vertices;
            pb.faces = faces;
            return pb;
        }
    }
}
