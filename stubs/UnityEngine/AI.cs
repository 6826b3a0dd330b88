// Stand-in for Unity's navigation-mesh agent: with no mesh, the agent walks straight over the
// ground toward its destination at its speed.
namespace UnityEngine.AI
{
    public class NavMeshAgent : Behaviour
    {
        public float speed { get; set; } = 3.5f;
        public Vector3 destination { get; private set; }
        bool hasPath;

        public bool SetDestination(Vector3 target)
        {
            destination = target;
            hasPath = true;
            return true;
        }

        void Update()
        {
            Vector3 to = destination - transform.position;
            to.y = 0;
            float d = to.magnitude;
            if (hasPath && d > 0)
            {
                transform.position += to * (System.Math.Min(speed * Time.fixedDeltaTime, d) / d);
            }
        }
    }
}
