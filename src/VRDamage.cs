/*
 * Applies hits to an enemy and turns its death into loot. A collider tagged Attacking lowers the
 * sibling VREnemy's Health by its skill damage and awards random experience. Once Health is at or
 * below zero, Update calls OnDestruction, which spawns drops under a bundle and destroys the
 * enemy.
 */
using System;
using UnityEngine;
using UnityEngine.Events;

public class VRDamage : MonoBehaviour
{
    [Header("Callbacks")]
    [SerializeField] public UnityEvent OnEnter;
    [SerializeField] public UnityEvent OnTick;
    [SerializeField] public UnityEvent OnExit;

    public VREnemy Enemy;

    System.Random rng = new System.Random();

    // Start is called before the first frame update
    void Start()
    {
        Enemy = GetComponent<VREnemy>();
    }

    // Update is called once per frame
    void Update()
    {
        if (Enemy.Health <= 0)
        {
            OnDestruction();
        }
    }

    private void OnTriggerStay(Collider other)
    {
    }
    private void OnTriggerEnter(Collider other)
    {
        if (other.gameObject.tag == "Attacking")
        {
            // Retagging makes each attack object count once, because its later contacts fail the
            // tag test.
            other.gameObject.tag = "Untagged";
            Enemy.Health -= other.transform.GetComponent<VRSkillDisplay>().skill.damage;

            // Next excludes its upper bound and the casts truncate, so minExperience 10.7 and
            // MaxExperience 20.9 give 10 to 19.
            int rand = rng.Next((int)Enemy.monster.minExperience, (int)Enemy.monster.MaxExperience);

            // The queue feeds VRExperience's popups, while the total below drives the status label
            // and is what ResetPlayer clears.
            PlayerCapabilities.Instance.ExperienceQueue.Enqueue(rand);

            PlayerCapabilities.Instance.experience += rand;
        }
        if (OnEnter == null)
        {
            return;
        }
        OnEnter.Invoke();
    }
    private void OnTriggerExit(Collider other)
    {
        if (OnExit == null)
        {
            return;
        }
        OnExit.Invoke();
    }
    public bool OnDestruction()
    {
        System.Random rnd = new System.Random();

        gameObject.SetActive(false);

        // Yields 0 to length-1 drops, and none for an empty or one-entry list; each drop picks any
        // entry, so repeats can occur.
        int dropCount = rnd.Next(0, Enemy.monster.itemsDroppable.Length);
        int[] drops = new int[dropCount];

        GameObject bundle = new GameObject("bundle");

        for (int i = 0; i < drops.Length; i++)
        {
            drops[i] = rnd.Next(0, Enemy.monster.itemsDroppable.Length);
            GameObject book = Instantiate(Enemy.monster.itemsDroppable[drops[i]]);
            book.transform.SetParent(bundle.transform);
            if (book.transform.name.Contains("Book"))
            {
                book.transform.localScale = new Vector3(1.0f, 1.0f, 1.0f);
            }
        }
        bundle.transform.SetParent(transform);
        bundle.transform.localScale = new Vector3(1.0f, 1.0f, 1.0f);
        bundle.transform.localPosition = Vector3.zero;
        bundle.transform.localRotation = Quaternion.identity;
        bundle.transform.SetParent(GameObject.Find("VRLoot").transform);

        bundle.SetActive(true);
        Destroy(gameObject);
        return true;
    }
}
