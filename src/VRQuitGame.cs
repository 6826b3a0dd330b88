using UnityEngine;
using Leap.Unity.Interaction; // PC
using UnityEngine.Events;

/// <summary>
/// Hooks the button press to PlayerCapabilities, which must exist before this Start runs.
/// </summary>
public class VRQuitGame : MonoBehaviour
{
    // Use this for initialization
    void Start()
    {
        InteractionButton quitButton = GetComponent<InteractionButton>();
        quitButton._OnPress.AddListener(PlayerCapabilities.Instance.debugprint1);

    }

    // Update is called once per frame
    void Update()
    {

    }
}
