/*
 * Fires the classical spell selected in VRClassicalSpellSlot from objectSpawn, at most once per
 * cooldownUpdateRate seconds while the hand is active. Slot numbers 1 to 4 become indices 0 to 3
 * into skillGOs, and slot 0 fires nothing. Other values pass through unchanged.
 */
using UnityEngine;

public class VRSkill_Basic : MonoBehaviour
{
    public Transform objectSpawn;
    public GameObject skillGO;
    public GameObject[] skillGOs;

    public GameObject environment;
    public GameObject hand;

    float lastCooldownUpdate;
    public float cooldownUpdateRate = 0.5f;

    public int currentSpell = -1;
	
	// Update is called once per frame
	void Update () {
       
            // only update if the hand is active
            if (Time.time - lastCooldownUpdate > cooldownUpdateRate && hand.active)
            {

                // catch null reference if not set
                lastCooldownUpdate = Time.time;
                // A missing slot instance, or a spawned ball without a Rigidbody, throws
                // NullReferenceException here; the catch skips it until the next interval.
                try
                {
                    currentSpell = VRClassicalSpellSlot.Instance.CurrentSlotSelection;
                    switch (currentSpell)
                    {
                        case 0: // No spell was selected
                            currentSpell = -1;
                            break;
                        case 1:
                        case 2:
                        case 3:
                        case 4:
                            // For example, slot 3 becomes index 2, so skillGOs[2] is fired.
                            currentSpell--;
                            break;
                    }
                    DoMagicSkill(currentSpell);
                }
                catch (System.NullReferenceException) { } // ignore it
            }
        
    }
    void DoMagicSkill(int idx) {
        
        if (idx == -1) // EMPTY Hand No spell set
            return;


        GameObject ball = Instantiate(skillGOs[idx], objectSpawn.position, objectSpawn.rotation);
        ball.transform.name = ball.transform.name + "_" + idx;

        ball.gameObject.tag = "Attacking";
        // Records the spawned name, such as the prefab name plus "(Clone)_2", as the player's
        // current spell.
        PlayerCapabilities.Instance.CurrentSpell = ball.transform.name;
        ball.transform.SetParent(this.transform);

        ball.transform.SetParent(environment.transform);


        // Set the velocity
        Rigidbody rb = ball.transform.GetComponent<Rigidbody>();
        rb.velocity = ball.transform.forward * 25.0f;

        Destroy(ball, 2.0f);
    }
}
