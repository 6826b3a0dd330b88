/*
 * Chases the player with the NavMeshAgent whenever the player is within lookRadius, and keeps a
 * health bar in step with Health, which VRDamage lowers.
 */
using TMPro;
using UnityEngine;
using UnityEngine.AI;

public class VREnemy : MonoBehaviour
{
    public VRMonster monster;
    private NavMeshAgent agent;

    private Transform target;
    public float Health;

    public float startHealth;
    public float lookRadius = 5.0f;

    public GameObject healthUI;

    // Start is called before the first frame update
    void Start()
    {
        target = PlayerCapabilities.Instance.VRPlayer.transform;
        agent = GetComponent<NavMeshAgent>();
        // startHealth fixes the bar's full value, taken from the monster asset.
        Health = monster.health;
        startHealth = Health;

        healthUI.transform.GetChild(0).transform.localScale = new Vector3(1.0f,1.0f,1.0f);
        healthUI.transform.GetChild(1).transform.GetComponent<TextMeshPro>().text= ((int)Health).ToString()+"/"+((int)startHealth).ToString();

    }

    // Update is called once per frame
    void Update()
    {
        float distance = Vector3.Distance(target.position, transform.position);
        if (distance<=lookRadius)
        {
            agent.SetDestination(target.position);
        }
        // Bar child 0 is scaled on x by the remaining share of health: 30 of 120 gives 0.25, and
        // child 1 reads "30/120".
        healthUI.transform.GetChild(0).transform.localScale = new Vector3(Health/ startHealth, 1.0f, 1.0f);
        healthUI.transform.GetChild(1).transform.GetComponent<TextMeshPro>().text = ((int)Health).ToString() + "/" + ((int)startHealth).ToString();
    }
    void OnDrawGizmosSelected()
    {
        Gizmos.color = Color.red;
        // Draws the chase radius in the editor while the enemy is selected.
        Gizmos.DrawWireSphere(transform.position, lookRadius);
    }
}
