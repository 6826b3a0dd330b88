/*
 * Manages the eight inventory slots as a singleton. Setup turns the first eight children into
 * touchable slots, each with an empty holder named by its index. An item is stored by parenting it
 * under the first empty holder and recording its item asset. Touching a slot selects it, which
 * fills the info panel and binds the use button. Using it spawns the item back into the world with
 * grab and button wiring restored, and gives the slot a fresh empty holder.
 */
using Leap.Unity;
using Leap.Unity.Interaction;
using System;
using TMPro;
using UnityEngine;
using UnityEngine.Events;

public class VRInventorySlot : MonoBehaviour
{
    /// <summary>
    /// Holder objects, one per slot; a holder with no children is free.
    /// </summary>
    private GameObject[] InventorySlots;
    private VRItem_Generic[] InventoryItemData;
    /// <summary>
    /// Item asset of each stored object, null for an empty slot.
    /// </summary>
    private VRRealItem[] InventorySlotsData;

    public const int MAX_SLOTS = 8;
    /// <summary>
    /// Count of stored items, checked against MAX_SLOTS before storing.
    /// </summary>
    private int occupiedSlots;

    private int NextAvailableSlot;
    private bool isInit;

    /// <summary>
    /// Index last passed to setSlotSelection, -1 when nothing is selected.
    /// </summary>
    public int CurrentSlotSelection = -1;

    public static VRInventorySlot Instance { get; private set; }

    // Start is called before the first frame update
    void Start()
    {
        Instance = this;
        // Clears the shared info panel texts.
        setSlotSelection(-1);
        SetupVRInventorySlots();
    }

    private void SetupVRInventorySlots()
    {
        // Temporarily holds MAX_SLOTS to size the arrays, and is reset to 0 once setup ends.
        occupiedSlots = MAX_SLOTS;

        InventorySlots = new GameObject[occupiedSlots];
        InventoryItemData = new VRItem_Generic[occupiedSlots];
        InventorySlotsData = new VRRealItem[occupiedSlots];

        // for each child of this object, add a VRInventorySlotCollider script, making each slot selectable
        for (int i = 0; i < occupiedSlots; i++)
        {
            // Needs at least eight children, since GetChild throws for a missing index.
            transform.GetChild(i).gameObject.AddComponent<VRInventorySlotCollider>();

            // With all motion frozen the slot stays put, while the body lets its collider report
            // trigger contacts.
            Rigidbody rigidbody = transform.GetChild(i).gameObject.AddComponent<Rigidbody>();
            rigidbody.useGravity = false;
            rigidbody.freezeRotation = true;
            rigidbody.constraints = RigidbodyConstraints.FreezeAll;
            rigidbody.isKinematic = false;

            transform.GetChild(i).gameObject.AddComponent<InteractionBehaviour>();

            // The holder's name is its index as text; VRInventorySlotCollider parses it to know
            // which slot was touched.
            GameObject inventorySlotItem = new GameObject(string.Empty+i);
            inventorySlotItem.AddComponent<MeshRenderer>();
            inventorySlotItem.transform.SetParent(transform.GetChild(i).transform);
            inventorySlotItem.transform.localPosition = new Vector3(0.0f, 0.0f, -0.2f);
            inventorySlotItem.transform.localRotation = Quaternion.Euler(0.0f, 0.0f, 0.0f);
            inventorySlotItem.transform.localScale = new Vector3(0.75f, 0.75f, 0.2f);

            InventorySlots[i] = inventorySlotItem;
        }

        occupiedSlots = 0;
        isInit = true;
    }

    // Update is called once per frame
    void Update()
    {

    }

    public void StoreItemInInventory(GameObject go, string name)
    {
        // A ninth item is refused with only a log.
        if (occupiedSlots + 1 > MAX_SLOTS)
        {
            Debug.Log("Can't Add Item");
            return;
        }
        // Picks the lowest-index empty holder.
        for (int i = 0; i < MAX_SLOTS; i++)
        {
            if (InventorySlots[i].transform.childCount==0)
            {
                NextAvailableSlot = i;
                break;
            }
        }

        Debug.Log("Adding Item!!!");
        occupiedSlots++;
        // The recorded asset feeds the info panel's name and quality.
        InventorySlotsData[NextAvailableSlot]= go.gameObject.GetComponent<ItemDisplay>().item;

        go.transform.SetParent(InventorySlots[NextAvailableSlot].transform);
        go.transform.localPosition = Vector3.zero;
        go.transform.localScale = new Vector3(1.0f, 1.0f, 1.0f);
        go.transform.localRotation = Quaternion.identity;

        // The model is also pulled to the holder's origin, so it sits centered in the slot.
        go.transform.GetChild(0).transform.localPosition = Vector3.zero;
        go.transform.GetChild(0).transform.localRotation = Quaternion.identity;
    }
    /// <summary>
    /// Shows the selected slot's data on its info panel and binds the use button to that slot. -1
    /// clears the shared panel instead. An index past the last slot is ignored.
    /// </summary>
    public void setSlotSelection(int i)
    {
        if (i>=MAX_SLOTS)
        {
            return;
        }
        if (i==-1)
        {
            GameObject InventoryInfo = GameObject.Find("InventoryInfo");

            GameObject normalMode =InventoryInfo.transform.GetChild(2).transform.gameObject;
            TextMeshPro textName = InventoryInfo.transform.GetChild(1).transform.GetChild(2).GetComponent<TextMeshPro>();

            TextMeshPro textQuality = InventoryInfo.transform.GetChild(1).transform.GetChild(3).GetComponent<TextMeshPro>();
            textName.text = string.Empty;
            textQuality.text = string.Empty;
        } else
        {
            // The info panel is the fourth child of the inventory object's parent, reached by
            // going up from holder to slot to inventory object to its parent.
            GameObject info = InventorySlots[i].transform.parent.transform.parent.transform.parent.GetChild(3).transform.gameObject;
            GameObject normalMode = info.transform.GetChild(2).transform.gameObject;
            TextMeshPro textName = info.transform.GetChild(1).transform.GetChild(2).GetComponent<TextMeshPro>();

            TextMeshPro textQuality = info.transform.GetChild(1).transform.GetChild(3).GetComponent<TextMeshPro>();
            InteractionButton itemBehaviour = normalMode.transform.GetChild(0).GetComponent<InteractionButton>();

            // An empty slot has null data and throws here, before any text or button changes;
            // VRInventorySlotCollider catches that.
            textName.text = InventorySlotsData[i].name;
            textQuality.text = InventorySlotsData[i].quality.ToString();

            // Clearing first leaves the button bound only to the latest selected slot.
            itemBehaviour._OnPress.RemoveAllListeners();
            itemBehaviour._OnPress.AddListener(()=> { UseInteraction(i, info, itemBehaviour); });
        }
        CurrentSlotSelection = i;
        Debug.Log("SLOT?: "+CurrentSlotSelection);
    }
    private void UseInteraction(int i, GameObject info, InteractionButton itemBehaviour)
    {
        Debug.Log("use: "+i);
        // Unbinding at once makes a press act only once per selection.
        itemBehaviour._OnPress.RemoveAllListeners();

        GameObject currentItem = InventorySlots[i].transform.gameObject;
        // self is the info panel's sibling at index 4; the old holder is parked under it and
        // destroyed further down.
        GameObject self = info.transform.parent.transform.GetChild(4).transform.gameObject;

        InventorySlots[i].transform.SetParent(self.transform);
        try
        {
            // An empty holder has no child 0, so GetChild throws here and the catch skips every
            // change below.
            GameObject manipulate = InventorySlots[i].transform.GetChild(0).transform.gameObject;
            // Scale 10 is relative to the holder, and the later reparent keeps the resulting world
            // size.
            manipulate.transform.localScale = new Vector3(10.0f, 10.0f, 10.0f);
            manipulate.transform.localPosition = Vector3.zero;
            manipulate.transform.localRotation = Quaternion.identity;

            // The model gets a frozen body first so it holds still while being rewired; the
            // constraints are lifted once it is placed in the environment.
            Rigidbody rigidbody = manipulate.transform.GetChild(0).transform.gameObject.AddComponent<Rigidbody>();
            rigidbody.useGravity = false;
            rigidbody.freezeRotation = true;
            rigidbody.constraints = RigidbodyConstraints.FreezeAll;
            rigidbody.isKinematic = false;

            InteractionBehaviour iB = manipulate.transform.GetChild(0).transform.gameObject.AddComponent<InteractionBehaviour>();
            ItemDisplay itemDisplay = manipulate.transform.GetComponent<ItemDisplay>();

            manipulate.transform.GetChild(0).transform.gameObject.GetComponent<BoxCollider>().enabled = true;
            iB.OnGraspBegin += () => { itemDisplay.ShowInteractions(true); };
            iB.OnGraspEnd += () => { itemDisplay.ShowInteractions(false); };

            int childCount = 0;
            // The buttons are matched by child order: 0 is Special, 1 is Store, 2 is Demolish. Any
            // other child gets no action. ItemDisplay's listeners are cleared first so each press
            // acts once.
            foreach (Transform slot in manipulate.transform.GetChild(0).transform.GetChild(0).transform)
            {
                slot.GetComponent<InteractionButton>()._OnPress.RemoveAllListeners();
                switch (childCount)
                {
                    case 0:
                        slot.GetComponent<InteractionButton>()._OnPress.AddListener(() => { itemDisplay.item.Special(manipulate.transform.gameObject); });
                        break;
                    case 1:
                        slot.GetComponent<InteractionButton>()._OnPress.AddListener(() => { itemDisplay.item.Store(itemDisplay.RemoveInteractions(manipulate.transform)); });
                        break;
                    case 2:
                        slot.GetComponent<InteractionButton>()._OnPress.AddListener(() => { itemDisplay.item.Demolish(manipulate.transform.gameObject); });
                        break;
                    default:
                        break;
                }
                childCount++;
            }

            // SetParent keeps the world pose, so the item appears where the holder put it.
            manipulate.transform.SetParent(GameObject.Find("EnvironmentsV2").transform);

            rigidbody.useGravity = true;
            rigidbody.freezeRotation = false;
            rigidbody.constraints = RigidbodyConstraints.None;

            // The same kind of empty holder as in setup, named by index, so the slot reads as free
            // and stays selectable.
            GameObject inventorySlotItem = new GameObject(string.Empty + i);
            inventorySlotItem.AddComponent<MeshRenderer>();
            inventorySlotItem.transform.SetParent(transform.GetChild(i).transform);
            inventorySlotItem.transform.localPosition = new Vector3(0.0f, 0.0f, -0.2f);
            inventorySlotItem.transform.localRotation = Quaternion.Euler(0.0f, 0.0f, 0.0f);
            inventorySlotItem.transform.localScale = new Vector3(0.75f, 0.75f, 0.2f);

            InventorySlots[i] = inventorySlotItem;



            InventorySlotsData[i] = null;

            // Destroys the first child of self, which is the parked old holder when self held
            // nothing else.
            Destroy(self.transform.GetChild(0).transform.gameObject);

            occupiedSlots--;
        }
        catch (Exception)
        {
            // Any failure only logs, and the panel is still cleared below.
            Debug.Log("nice exception boys");
        }
        setSlotSelection(-1);
    }
    /// <summary>
    /// Logs the item's name and, for four known names, logs that name again; it changes nothing.
    /// </summary>
    private void utilizeItem(VRItem_Generic item)
    {
        Debug.Log(item.Name);
        switch (item.Name)
        {
            case "Book":
                Debug.Log("Book");
                break;
            case "Cloak":
                Debug.Log("Cloak");
                break;
            case "Hat":
                Debug.Log("Hat");
                break;
            case "Orb":
                Debug.Log("Orb");
                break;
            default:
                break;
        }
    }
}
