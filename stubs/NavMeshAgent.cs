// Stand-in for UnityEngine.AI.NavMeshAgent: a straight walk to the destination at its speed; it moves
// nothing itself (the character does).
namespace UnityEngine.AI
{
    public class NavMeshAgent : Behaviour
    {
        Vector3? m_Destination;
        public float speed = 3.5f;
        public float stoppingDistance;
        public bool pathPending => false;

        public Vector3 destination
        {
            get => m_Destination ?? transform.position;
            set => m_Destination = value;
        }

        public float remainingDistance => Vector3.Distance(transform.position, destination);

        public Vector3 desiredVelocity => remainingDistance > 0f ? (destination - transform.position) / remainingDistance * speed : Vector3.zero;
    }
}
