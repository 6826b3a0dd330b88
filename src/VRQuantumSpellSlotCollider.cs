/*
 * Selects a spell slot when a collider named bone3 enters: this object's name picks the index,
 * which is then passed to VRQuantumSpellSlot's singleton. Every entry and exit also fires the
 * UnityEvents.
 */
using UnityEngine;
using UnityEngine.Events;

public class VRQuantumSpellSlotCollider : MonoBehaviour
{
    [Header("Callbacks")]
    [SerializeField] public UnityEvent OnEnter;
    [SerializeField] public UnityEvent OnTick;
    [SerializeField] public UnityEvent OnExit;

    [SerializeField] private float tickDelta = 1f;

    // Start is called before the first frame update
    void Start()
    {

    }

    // Update is called once per frame
    void Update()
    {

    }

    private void OnTriggerEnter(Collider other)
    {
        if (other.transform.name=="bone3")
        {
            int val = 0;
            // NoneSkill maps to 0, Slot[0] to 1 and Slot[1] to 2, so indices are shifted up by
            // one; any other name falls back to 0, the same as NoneSkill.
            switch (transform.name)
            {
                case "NoneSkill":
                    val = 0;
                    break;
                case "Slot[0]":
                    val = 1;
                    break;
                case "Slot[1]":
                    val = 2;
                    break;
                default:
                    break;
            }
            VRQuantumSpellSlot.Instance.setSlotSelection(val);
        }
        if (OnEnter == null)
        {
            return;
        }
        OnEnter.Invoke();
    }
    private void OnTriggerStay(Collider other)
    {
        
    }
    private void OnTriggerExit(Collider other)
    {
        if (OnExit == null)
        {
            return;
        }
        OnExit.Invoke();
    }
}
