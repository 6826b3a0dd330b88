/*
 * Shows each queued experience gain as a short-lived "+amount" text and keeps the player's status
 * label in step with total experience. Popups are clones of the spawn points, taken in a shuffled
 * order that wraps around. One popup is made per frame while the queue has entries.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;

public class VRExperience : MonoBehaviour
{
    public GameObject[] SpawnPoints;
    private float lastUpdate;

    public float updateRate = 0.3f;

    private List<int> children;
    public int CurrentChild;

    System.Random r = new System.Random();
    /// <summary>
    /// Fisher-Yates shuffle done in place, returning the same list. For a list of 3, n=2 swaps
    /// index 2 with a random index 0..2, then n=1 swaps index 1 with 0..1.
    /// </summary>
    public List<int> Shuffle(List<int> list)
    {
        System.Random rng = new System.Random();
        int n = list.Count;
        while (n > 1)
        {
            n--;
            int k = rng.Next(n + 1);
            int value = list[k];
            list[k] = list[n];
            list[n] = value;
        }
        return list;
    }

    // Start is called before the first frame update
    void Start()
    {
        children = new List<int>();
        for (int i = 0; i < SpawnPoints.Length; i++)
        {
            children.Add(i);
        }
        // The shuffled order is kept in children. Spawning below walks it with CurrentChild.
        children = Shuffle(children);
    }

    // Update is called once per frame
    void Update()
    {
        HandleExperienceUI();
        HandleSocialStatusUI();
    }

    private void HandleSocialStatusUI()
    {
        float experience = PlayerCapabilities.Instance.experience;
        foreach (KeyValuePair<string, Vector2> status in PlayerCapabilities.Instance.statuses)
        {
            // Ranges run from x inclusive to y exclusive, and the first match in enumeration order
            // wins. With no match the status is left unchanged.
            if (experience >= status.Value.x)
            {
                if (experience < status.Value.y)
                {
                    PlayerCapabilities.Instance.status = status.Key;
                    break;
                }
            }
        }
    }

    private void HandleExperienceUI()
    {
        if (PlayerCapabilities.Instance.ExperienceQueue.Any())
        {
            float exp = PlayerCapabilities.Instance.ExperienceQueue.Peek();

            GameObject go = Instantiate(SpawnPoints[children[CurrentChild]].gameObject);
            go.transform.SetParent(transform);

            go.transform.localScale = SpawnPoints[children[CurrentChild]].transform.localScale;
            go.transform.localPosition = SpawnPoints[children[CurrentChild]].transform.localPosition;
            go.transform.localRotation = Quaternion.identity;

            CurrentChild++;
            if (CurrentChild>= SpawnPoints.Length)
            {
                Debug.Log("Current Child: " + CurrentChild);
                CurrentChild = 0;
            }
            var text = go.transform.GetComponent<TMPro.TextMeshPro>();
            // Only a clone with empty text shows the gain and dequeues it; otherwise the entry
            // stays for the next frame.
            if (text.text==string.Empty)
            {
                text.text = "+"+exp.ToString();

                PlayerCapabilities.Instance.ExperienceQueue.Dequeue();
            }
            
            // Each popup is removed one second later.
            Destroy(go, 1f);

        }
    }
}   
