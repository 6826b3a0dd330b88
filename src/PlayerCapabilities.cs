using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Singleton on the player holding its health, experience, rank and current spell. It is set in
/// Awake so that every Start can read it.
/// </summary>
public class PlayerCapabilities : MonoBehaviour
{
    public static PlayerCapabilities Instance { get; private set; }

    // The object enemies chase.
    public GameObject VRPlayer;

    public float health = 105.0f;
    public float experience = 0.0f;
    public string status = "Peon";
    public string CurrentSpell = "None";

    // Gains waiting to be shown as floating labels.
    public Queue<int> ExperienceQueue = new Queue<int>();

    /// <summary>
    /// Each rank holds the experience in its [x, y) range.
    /// </summary>
    public Dictionary<string, Vector2> statuses = new Dictionary<string, Vector2>
    {
        { "Peon", new Vector2(0f, 100f) },
        { "Apprentice", new Vector2(100f, 300f) },
        { "Wizard", new Vector2(300f, float.PositiveInfinity) },
    };

    void Awake()
    {
        Instance = this;
    }

    public void debugprint1()
    {
        Debug.Log("Quit button pressed");
    }
}
