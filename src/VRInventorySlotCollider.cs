/*
 * While a collider tagged MainIndex stays inside this slot, the slot is selected on every physics
 * step. Enter and exit only fire the UnityEvents.
 */
using System;
using UnityEngine;
using UnityEngine.Events;

public class VRInventorySlotCollider : MonoBehaviour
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
        if (OnEnter == null)
        {
            return;
        }
        OnEnter.Invoke();
    }
    private void OnTriggerStay(Collider other)
    {
        try
        {
            if (other.tag=="MainIndex")
            {
                 // The first child is the holder named by slot index, so "3" selects slot 3; an
                 // empty slot makes setSlotSelection throw the NullReferenceException caught
                 // below.
                 VRInventorySlot.Instance.setSlotSelection(int.Parse(transform.GetChild(0).transform.name));
            }
        }
        catch (NullReferenceException)
        {
            Debug.Log("Slot is Empty!");
        }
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
