using UnityEngine;
using UnityEngine.AI;

/// <summary>
/// Patrols random waypoints, and follows and faces the target once it is within lookRadius.
/// </summary>
public class AIMovement : MonoBehaviour
{
    [SerializeField] private NavMeshAgent agent;
    [SerializeField] private float moveSpeed;
    [SerializeField] private Transform[] wayPoints;
    [SerializeField] private Transform target;
    [SerializeField] private float lookRadius;
    public States currentState;

    //the variable we are using to create a random points for the AI to travel to 
    private int destinationPoint;

    //variables we created for enemy stats
    public int enemyHealth;
    private GameObject player;

    //variables for enemy damage on player health
    public int enemyDamage;

    // Start is called before the first frame update
    void Start()
    {
        //getting reference to the nav mesh agent on AI
        agent = GetComponent<NavMeshAgent>();
        // The agent doesn't slow down as it nears each destination.
        agent.autoBraking = false;
    }

    /// <summary>
    /// Runs every frame before the distance check in Update, which then calls Follow or Patrol
    /// itself whatever currentState is.
    /// </summary>
    void UpdateStates()
    {
        switch (currentState)
        {
            //If the states patrol, follow, and attack are true:
            case States.Patrol:
                Patrol();
                break;
            case States.Follow:
                Follow();
                break;
            case States.Attack:
                Attack();
                break;

            default:
                //if none of the states are true:
                //Nothing happens
                break;
        }
    }
        //this is the patrol stage for the the AI when it moves from one spot to another 
        private void Patrol() 
        {
        // A new point is chosen only once the agent is near the last one.
        if (agent.pathPending || agent.remainingDistance > 0.5f) return;
        //the random point generated when patrolling 
        destinationPoint = Random.Range(0, wayPoints.Length);
        //the way the AI send to go that random point 
        if (wayPoints.Length == 0)  return;  
        // Random.Range with ints excludes the upper bound, so the index stays within 0..Length-1;
        // with no waypoints the early return skips this line.
        agent.destination = wayPoints[destinationPoint].position; 
        this.destinationPoint = Random.Range(0, wayPoints.Length);
        }

        //this is the follow state when the AI detects the player and follows it 
        private void Follow()
        {
            //the way the AI knows where the player is in the scene
            agent.SetDestination(target.position);
        }
        private void Attack()
        {
      
        }

        // Update is called once per frame
        void Update()
        {
            UpdateStates();
            //checks whether the player is within the look radius
            if (Vector3.Distance(target.position, transform.position) <= lookRadius)
            {
            // Inside lookRadius the agent chases and turns toward the target every frame; outside
            // it, it patrols.
            Follow();
            LookAtPlayer();
            }
            //if the AI doesn't detect the player, it'll make the AI Patrol the scene
            else
            {
            Patrol();
            }

        }
        void LookAtPlayer()
        {
            var direction = (target.position - transform.position).normalized;
            // Y is dropped so the enemy only turns about the vertical axis; the factor of 5 sets
            // the turn speed.
            var lookRotation = Quaternion.LookRotation(new Vector3(direction.x, 0, direction.z));
            transform.rotation = Quaternion.Slerp(transform.rotation, lookRotation, Time.deltaTime * 5f);
        }

        /// <summary>
        /// Shows the detection radius in the Scene view while the object is selected.
        /// </summary>
        void OnDrawGizmosSelected() {
            Gizmos.color = Color.blue;
            Gizmos.DrawWireSphere(transform.position, lookRadius);
        }
        //these are the states for the Ai when it needs to preform any of the listed states
        public enum States {
            //this is when the AI is in it Patrol state making it travel from one destination to another
            Patrol,
            //this is when the AI has detected the player and follows the player
            Follow,
            //this is when the AI gets close and is in range to attack the player
            Attack,
    }
    /// <summary>
    /// Keeps a reference to a Player-tagged collider while it stays inside this trigger.
    /// </summary>
    void OnTriggerStay(Collider other)
    {
        if(other.tag == "Player")
        {
            Debug.Log("Attacking Player");
            player=other.gameObject;
        }
    }
    }
