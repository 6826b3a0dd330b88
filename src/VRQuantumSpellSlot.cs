/*
 * Turns the first three children of this object into selectable spell slots at startup, then shows
 * the spell object of the selected slot index and hides the rest. Start publishes the component
 * through the static Instance, from which other scripts read CurrentSlotSelection, and builds the
 * slot array. setSlotSelection walks that array, so it must only run after Start.
 */
using UnityEngine;
using Leap.Unity.Interaction; // PC

public class VRQuantumSpellSlot : MonoBehaviour
{
    public int CurrentSlotSelection = 0;
    public const int MAX_SPELL_SELECTION = 3;

    public static VRQuantumSpellSlot Instance { get; private set; }
    // maximum spells that we can add to the slot selection
    public const int MAX_SPELLS = 2;

    int unlockedSpells = 0;

    GameObject[] QuantumSpells;

    void Start()
    {
        Instance = this;
        unlockedSpells = 0;
        SetupQuantumSpells();
    }

    void SetupQuantumSpells()
    {
        QuantumSpells = new GameObject[MAX_SPELL_SELECTION];

        for (int i = 0; i < MAX_SPELL_SELECTION; i++)
        {
            transform.GetChild(i).gameObject.AddComponent<VRQuantumSpellSlotCollider>();

            Rigidbody q_rb = transform.GetChild(i).gameObject.AddComponent<Rigidbody>();
            q_rb.useGravity = false;
            q_rb.freezeRotation = true;
            // FreezeAll keeps the non-kinematic body from moving or turning under physics.
            q_rb.constraints = RigidbodyConstraints.FreezeAll;
            q_rb.isKinematic = false;

            transform.GetChild(i).gameObject.AddComponent<Leap.Unity.Interaction.InteractionBehaviour>();

            GameObject screen = GameObject.CreatePrimitive(PrimitiveType.Quad);
            Destroy(screen.GetComponent<Collider>());
            screen.transform.name = i.ToString();

            screen.transform.SetParent(transform.GetChild(i).transform);
            screen.transform.localPosition = new Vector3(0.5f, 0.0f, -0.2f);
            screen.transform.localRotation = Quaternion.identity;
            screen.transform.localScale = new Vector3(0.1f, 0.1f, 0.1f);

            // Stores the slot's second child as its spell object. It and the first child start
            // hidden until selected.
            QuantumSpells[i] = transform.GetChild(i).transform.GetChild(1).gameObject;
            QuantumSpells[i].SetActive(false);
            QuantumSpells[i].transform.parent.transform.GetChild(0).gameObject.SetActive(false);
        }
    }

    void Update()
    {
    }

    public void ResetCurrentSlotSelection()
    {
        CurrentSlotSelection = 0;
    }

    public void setSlotSelection(int x)
    {
        // Values up to and including 3 are accepted. A value of 3 or a negative value matches no
        // index below, so every slot ends up hidden.
        if (x > MAX_SPELL_SELECTION)
            return;
        else
            CurrentSlotSelection = x;

        for (int i = 0; i < QuantumSpells.Length; i++)
        {
            if (i == CurrentSlotSelection)
                QuantumSpells[i].SetActive(true);
            else
                QuantumSpells[i].SetActive(false);
        }
    }

}
