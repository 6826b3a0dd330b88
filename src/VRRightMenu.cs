/*
 * Builds the health and status panels from two prefabs under this object and rewrites their text
 * every frame from PlayerCapabilities.Instance. Start must run only once, because the setup
 * methods add fixed dictionary keys and a second Add would throw. The init flags are set only
 * after a panel is fully built, so Update skips a panel whose setup failed.
 */
using System.Collections.Generic;

using UnityEngine;
using TMPro;


public class VRRightMenu : MonoBehaviour
{
    public GameObject VRHealthBar;
    public GameObject VRExperienceBar;
    public Dictionary<string, GameObject> TrackedGOS = new Dictionary<string, GameObject>();
    public const float MAX_HEALTH = 100;

    public bool IsHealthBarInit = false;
    public bool IsStatusBarInit = false;

    // Use this for initialization
    void Start()
    {
        SetupHealthBar();
        SetupStatusBar();
    }

    void SetupHealthBar()
    {
        // The health prefab's first child must carry the TextMeshPro that SetupHealthUI writes.
        TrackedGOS.Add("Health", Instantiate(VRHealthBar));

        TrackedGOS["Health"].transform.SetParent(transform);
        TrackedGOS["Health"].transform.localScale = new Vector3(1, 1, 1);
        TrackedGOS["Health"].transform.localPosition = new Vector3(0, 0, 0);
        TrackedGOS["Health"].transform.localRotation = Quaternion.identity;

        // UI setup
        SetupHealthUI(PlayerCapabilities.Instance.health);

        IsHealthBarInit = true;

    }

    void SetupStatusBar()
    {
        TrackedGOS.Add("Status", Instantiate(VRExperienceBar));

        TrackedGOS["Status"].transform.SetParent(transform);
        TrackedGOS["Status"].transform.localScale = new Vector3(1, 1, 1);
        TrackedGOS["Status"].transform.localPosition = new Vector3(0, 0, 0);
        TrackedGOS["Status"].transform.localRotation = Quaternion.identity;

        SetupStatusUI(PlayerCapabilities.Instance.status, PlayerCapabilities.Instance.experience);
        IsStatusBarInit = true;
    }

    void SetupHealthUI(float h)
    {
        TextMeshPro hbartext = TrackedGOS["Health"].transform.GetChild(0).transform.GetComponent<TextMeshPro>();
        // The cast truncates toward zero, so 57.9 health shows as "57".
        hbartext.text = ((int)h).ToString();
    }

    void SetupStatusUI(string status, float exp)
    {
        // Status text sits at the prefab's child 0/0 and experience text at child 0/1.
        TextMeshPro statustext = TrackedGOS["Status"].transform.GetChild(0).GetChild(0).transform.GetComponent<TextMeshPro>();
        TextMeshPro experiencetext = TrackedGOS["Status"].transform.GetChild(0).GetChild(1).transform.GetComponent<TextMeshPro>();
        statustext.text = status;
        experiencetext.text = ((int)exp).ToString();
    }

    // Update is called once per frame
    void Update()
    {
        // Runs each frame so the panels follow changes in health, status and experience.
        if (IsHealthBarInit)
            SetupHealthUI(PlayerCapabilities.Instance.health);
        if (IsStatusBarInit)
            SetupStatusUI(PlayerCapabilities.Instance.status, PlayerCapabilities.Instance.experience);

    }
}
