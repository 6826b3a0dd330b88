/*
 * Runs the start screen. The player and hands are held above this object until ToggleGame drops
 * it, and once it falls to y -0.5, EnableGame restores the scene and starts enemy spawning.
 * ToggleGame must be called for anything to happen, since Update only waits for the drop. Both
 * methods treat the player's first child as the environment and that object's first child as the
 * intro group.
 */
using UnityEngine;


public class VRStartScreenEnvironment : MonoBehaviour
{
    public GameObject leftHand;
    public GameObject rightHand;
    Transform player;

    GameObject Keyboard;


    public bool StartScreen;

    public GameObject EnemySpawner;


    // Use this for initialization
    void Start()
    {
        player = PlayerCapabilities.Instance.transform;
        StartScreen = true;
        leftHand.SetActive(false);
        rightHand.SetActive(false);


    }

    void Update()
    {
        if (StartScreen == true)
        {
            // Keeps the player 3.37 units above this object, so the player rides it down during
            // the drop.
            player.position = new Vector3(transform.position.x, transform.position.y + 3.37f, transform.position.z);
            if (transform.position.y <= -0.5)
            {
                EnableGame();
            }
        }
    }

    public void ToggleGame()
    {
        transform.GetChild(0).transform.GetChild(0).transform.gameObject.SetActive(false);

        Rigidbody rigidbody = transform.gameObject.AddComponent<Rigidbody>();
        rigidbody.constraints = RigidbodyConstraints.FreezePositionX | RigidbodyConstraints.FreezePositionZ | RigidbodyConstraints.FreezeRotation;
        // Launches the object straight down at 100 units per second. X, Z and rotation stay
        // frozen, and drag slows the fall.
        rigidbody.velocity = new Vector3(0, -100, 0);
        rigidbody.mass = 1.0f;
        rigidbody.drag = 1.0f;

        int i = 0;
        // Hides every environment child except the first, and inside that one leaves only its
        // first child shown.
        foreach (Transform child in player.GetChild(0)) //Environment
        {
            if (i != 0)
            {
                child.gameObject.SetActive(false);
            }
            else
            {
                int j = 0;
                foreach (Transform tChild in child) //Intro
                {
                    if (j == 0)
                        tChild.gameObject.SetActive(true);
                    else
                        tChild.gameObject.SetActive(false);

                    j++;
                }
            }
            i++;
        }
    }

    public void EnableGame()
    {
        StartScreen = false;

        Destroy(transform.gameObject.GetComponent<Rigidbody>());
        Destroy(transform.gameObject.GetComponent<BoxCollider>());

        int i = 0;
        foreach (Transform child in player.GetChild(0)) //Environment
        {
            if (i != 0)
            {
                child.gameObject.SetActive(true);
            }
            else
            {
                foreach (Transform tChild in child) //Intro
                {
                    tChild.gameObject.SetActive(true);
                }

                child.gameObject.SetActive(true);
            }
            i++;
        }

        leftHand.SetActive(true);
        rightHand.SetActive(true);

        // Sets the player's height to 0 while keeping X and Z.
        player.position = new Vector3(player.position.x, 0, player.position.z);

        transform.gameObject.SetActive(false);

        EnemySpawner.transform.GetComponent<VRSpawner>().enabled = true;
    }
}
