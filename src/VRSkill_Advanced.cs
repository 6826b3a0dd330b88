/*
 * Switches the hands' abilities each frame to match the quantum spell slot. Slot 1 enables finger
 * teleporting, slot 2 enables the right hand's extended-finger detector and shadow casting, and
 * slot 0 turns both off. SpawnShadow fires only while casting is enabled, so it depends on Update
 * having read slot 2. Start caches the left hand's VRFingerTeleport and uses the right thumb as
 * the spawn point.
 */
using UnityEngine;

public class VRSkill_Advanced : MonoBehaviour
{
    public GameObject rightHand;
    public GameObject leftHand;
    public GameObject RightThumb;
    public int currentSpell = -1;

    bool[] spell;

    LineRenderer teleportRenderer;
    VRFingerTeleport fingerTeleport;

    public bool CanCastShadow = false;
    GameObject ShadowBalls;
    public GameObject shadowball;
    public GameObject environment;


    // Use this for initialization
    void Start()
    {
        teleportRenderer = leftHand.transform.GetComponent<LineRenderer>();
        fingerTeleport = leftHand.transform.GetComponent<VRFingerTeleport>();

        ShadowBalls = RightThumb.transform.gameObject;
    }

    // Update is called once per frame
    void Update()
    {
        try {
            // This throws NullReferenceException until VRQuantumSpellSlot.Start sets Instance; the
            // catch below swallows it and the previous state stays. Other slot values match no
            // case and change nothing.
            currentSpell = VRQuantumSpellSlot.Instance.CurrentSlotSelection;

            switch (currentSpell)
            {
                case 0: // No spell was selected
                    rightHand.GetComponent<Leap.Unity.ExtendedFingerDetector>().enabled = false;
                    CanCastShadow = false;
                    CastTeleport(false);
                    break;
                case 1: // teleportation spell
                    rightHand.GetComponent<Leap.Unity.ExtendedFingerDetector>().enabled = false;
                    CanCastShadow = false;
                    CastTeleport(true);
                    break;
                case 2: // Shadow ball
                    CastTeleport(false);
                    rightHand.GetComponent<Leap.Unity.ExtendedFingerDetector>().enabled = true;
                    CanCastShadow = true;
                    break;
            }

        } catch (System.NullReferenceException) { } // ignore it
    }

    public void CastShadow()
    {
        if (CanCastShadow)
        {
        }
        else
            return;
    }

    public void SpawnShadow()
    {
        if (CanCastShadow)
        {
            // Spawns at the thumb's position and rotation, so forward velocity follows the thumb's
            // facing.
            GameObject shadowGO = Instantiate(shadowball, ShadowBalls.transform.position, ShadowBalls.transform.rotation);
            shadowGO.gameObject.tag = "Attacking";
            shadowGO.transform.SetParent(ShadowBalls.transform);

            // Ending under environment keeps the ball from following the thumb after launch.
            shadowGO.transform.SetParent(environment.transform);



            Rigidbody rb = shadowGO.AddComponent<Rigidbody>();

            rb.velocity = shadowGO.transform.forward * 50.0f;

            Destroy(shadowGO, 3.0f);
        }
    }

    public void CastTeleport(bool v)
    {
        fingerTeleport.ToggleTeleport(v);
    }
}
