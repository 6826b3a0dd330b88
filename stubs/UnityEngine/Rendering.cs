// Stand-in for Unity's rendering parts. Nothing is drawn: a material keeps its colour, a line
// renderer its points, a camera only marks the view.
using System.Linq;

namespace UnityEngine
{
    public class Material : Object
    {
        public Color color { get; set; } = Color.white;
    }

    public class MeshRenderer : Component
    {
        /// <summary>
        /// Each renderer has a material of its own.
        /// </summary>
        public Material material { get; set; } = new Material();
    }

    public class LineRenderer : Component
    {
        public bool enabled { get; set; } = true;
        public Vector3[] points { get; } = new Vector3[2];

        public void SetPosition(int index, Vector3 position)
        {
            points[index] = position;
        }
    }

    public class Camera : Behaviour
    {
        /// <summary>
        /// The first active camera tagged MainCamera.
        /// </summary>
        public static Camera main => Engine.Active<Camera>().FirstOrDefault(c => c.enabled && c.tag == "MainCamera");
    }
}
