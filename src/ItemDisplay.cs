/*
 * Makes an item grabbable and binds its buttons to the item asset. The model is child 0: it gets
 * an InteractionBehaviour and its box collider enabled. Grasping the model shows its button panel,
 * which is the model's own child 0, and releasing hides it. RemoveInteractions undoes this before
 * storing, and VRInventorySlot repeats the same wiring when an item leaves the inventory.
 */
using Leap.Unity.Interaction;
using UnityEngine;



public class ItemDisplay : MonoBehaviour
{
    public VRRealItem item;

    // Start is called before the first frame update
    void Start()
    {
        AddInteractions();
    }


    public void AddInteractions()
    {
        InteractionBehaviour iB = transform.GetChild(0).transform.gameObject.AddComponent<InteractionBehaviour>();
        transform.GetChild(0).transform.gameObject.GetComponent<BoxCollider>().enabled = true;
        iB.OnGraspBegin += () => { ShowInteractions(true); };
        iB.OnGraspEnd += () => { ShowInteractions(false); };

        int childCount = 0;
        // Buttons are matched by their order under the panel: the first is Special, the second
        // Store and the third Demolish, and further children get nothing.
        foreach (Transform slot in transform.GetChild(0).transform.GetChild(0).transform)
        {
            switch (childCount)
            {
                case 0:
                    slot.GetComponent<Leap.Unity.Interaction.InteractionButton>()._OnPress.AddListener(() => { item.Special(transform.gameObject); });
                    break;
                case 1:
                    slot.GetComponent<Leap.Unity.Interaction.InteractionButton>()._OnPress.AddListener(() => { item.Store(RemoveInteractions(transform)); });
                    break;
                case 2:
                    slot.GetComponent<Leap.Unity.Interaction.InteractionButton>()._OnPress.AddListener(() => { item.Demolish(transform.gameObject); });
                    break;
                default:
                    break;
            }
            childCount++;
        }
    }

    public GameObject RemoveInteractions(Transform t)
    {
        // Destroy takes effect at the end of the frame, so the object handed to Store in the same
        // press still holds these components.
        Destroy(t.GetChild(0).transform.GetComponent<InteractionBehaviour>());
        transform.GetChild(0).transform.gameObject.GetComponent<BoxCollider>().enabled = false;
        Destroy(t.GetChild(0).transform.GetComponent<Rigidbody>());
        t.GetChild(0).transform.GetChild(0).transform.gameObject.SetActive(false);
        return t.gameObject;
    }

    // Update is called once per frame
    void Update()
    {

    }

    public void ShowInteractions(bool v)
    {
        transform.GetChild(0).transform.GetChild(0).transform.gameObject.SetActive(v);
    }
}
