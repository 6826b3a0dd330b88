/*
 * Turns five child spell slots into Leap interaction targets and shows the marker cube of
 * whichever slot is selected. Start publishes the component as the static Instance and builds the
 * slots. setSlotSelection, reached through the per-slot collider component, then shows one marker
 * and hides the rest, so it needs ClassicalSpells filled by Start first.
 */
using UnityEngine;
using Leap.Unity.Interaction;

public class VRClassicalSpellSlot : MonoBehaviour
{
    public static VRClassicalSpellSlot Instance { get; private set; }

    public int CurrentSlotSelection;
    public const int MAX_SPELL_SELECTION = 5;
    public const int MAX_SPELLS = 4;
    private int unlockedSpells = 0;
    GameObject[] ClassicalSpells;
    // Start is called before the first frame update
    void Start()
    {
        Instance = this;
        unlockedSpells = 0;

        SetupClassicalSpells();
    }

    void SetupClassicalSpells()
    {
        ClassicalSpells = new GameObject[MAX_SPELL_SELECTION];
        for (int i = 0; i < MAX_SPELL_SELECTION; i++)
        {
            // The object needs at least MAX_SPELL_SELECTION children, one per slot, each given a
            // collider script, Rigidbody and InteractionBehaviour.
            transform.GetChild(i).gameObject.AddComponent<VRClassicalSpellSlotCollider>();
            Rigidbody rb = transform.GetChild(i).gameObject.AddComponent<Rigidbody>();
            rb.useGravity = false;
            rb.freezeRotation = true;
            // All axes are frozen, so the non-kinematic body stays in place while still giving the
            // slot a Rigidbody for contacts.
            rb.constraints = RigidbodyConstraints.FreezePositionX | RigidbodyConstraints.FreezePositionY | RigidbodyConstraints.FreezePositionZ | RigidbodyConstraints.FreezeRotationX | RigidbodyConstraints.FreezeRotationY | RigidbodyConstraints.FreezeRotationZ;
            rb.isKinematic = false;
            transform.GetChild(i).gameObject.AddComponent<InteractionBehaviour>();

            GameObject handMagic = GameObject.CreatePrimitive(PrimitiveType.Cube);
            // Removing the cube's collider keeps the marker from adding contacts of its own.
            Destroy(handMagic.GetComponent<BoxCollider>());
            handMagic.transform.name = i.ToString();
            handMagic.transform.SetParent(transform.GetChild(i).transform);
            handMagic.transform.localPosition = new Vector3(0.5f,0f,-0.2f);
            handMagic.transform.localRotation = Quaternion.identity;
            handMagic.transform.localScale = new Vector3(0.1f, 0.1f, 0.1f);
            // Index 1 is the new cube only if each slot already had exactly one child at index 0,
            // which is hidden next.
            ClassicalSpells[i] = transform.GetChild(i).transform.GetChild(1).gameObject;
            ClassicalSpells[i].SetActive(false);
            ClassicalSpells[i].transform.parent.transform.GetChild(0).gameObject.SetActive(false);
        }
    }

    // Update is called once per frame
    void Update()
    {
        
    }

    public void ResetCurrentSlotSelection()
    {
        CurrentSlotSelection = 0;
    }

    public void setSlotSelection(int x)
    {
        // Only values above 5 return early; 5 or a negative value matches no index in the
        // five-entry array, so every marker is hidden.
        if (x > MAX_SPELL_SELECTION)
        {
            return;
        }

        CurrentSlotSelection = x;

        for (int i = 0; i < ClassicalSpells.Length; i++)
        {
            if (i == CurrentSlotSelection)
            {
                // The marker copies its parent slot's material colour before it is shown.
                ClassicalSpells[i].transform.GetComponent<MeshRenderer>().material.color = ClassicalSpells[i].transform.parent.GetComponent<MeshRenderer>().material.color;
                ClassicalSpells[i].SetActive(true);
            }
            else
            {
                ClassicalSpells[i].SetActive(false);
            }
        }

    }
}
