/*
 * Trigger handler added to each spell slot. When a collider named "bone3" enters, it maps this
 * slot's own name to a selection number and hands it to the shared VRClassicalSpellSlot instance.
 * After that, OnEnter is raised for any entering collider, and OnExit is raised when a collider
 * leaves.
 */
using UnityEngine;
using UnityEngine.Events;

public class VRClassicalSpellSlotCollider : MonoBehaviour
{
    [Header("Callbacks")]
    [SerializeField]
    public UnityEvent OnEnter;
    [SerializeField]
    public UnityEvent OnTick;
    [SerializeField]
    public UnityEvent OnExit;
    [SerializeField]
    float tickDelta = 1f;

    // Start is called before the first frame update
    void Start()
    {
    }

    // Update is called once per frame
    void Update()
    {
    }
    void OnTriggerEnter(Collider other)
    {
        if (other.transform.name == "bone3")
        {
            int slotSelection = 0;
            // Slot names map to one above their bracket index, e.g. "Slot[2]" gives 3, leaving 0
            // for NoneSkill; an unmatched name also stays at 0.
            switch (transform.name)
            {
                case "NoneSkill":
                    slotSelection = 0;
                    break;
                case "Slot[0]":
                    slotSelection = 1;
                    break;
                case "Slot[1]":
                    slotSelection = 2;
                    break;
                case "Slot[2]":
                    slotSelection = 3;
                    break;
                case "Slot[3]":
                    slotSelection = 4;
                    break;
                default:
                    break;
            }

            // Relies on VRClassicalSpellSlot.Start having already set Instance.
            VRClassicalSpellSlot.Instance.setSlotSelection(slotSelection);
        }

        if (OnEnter == null)
            return;
        OnEnter.Invoke();
    }
    void OnTriggerStay(Collider other)
    {
    }
    void OnTriggerExit(Collider other)
    {
        // Callback Time
        if (OnExit == null)
            return;

        OnExit.Invoke();
    }
}
