/*
 * Grants 50 health and destroys the book for Special, hands it to the inventory singleton with its
 * GameObject's name for Store, and destroys it for Demolish.
 */
using Leap.Unity.Interaction;
using UnityEngine;

[CreateAssetMenu(fileName = "Book", menuName = "VRItem/Book")]
public class BookItem : VRRealItem
{
    public override void Special(GameObject go)
    {
        PlayerCapabilities.Instance.health += 50;
        Destroy(go);
    }

    public override void Store(GameObject go)
    {
        var name = go.transform.GetComponent<ItemDisplay>().name;
        Debug.Log(name);
        VRInventorySlot.Instance.StoreItemInInventory(go, name);
    }

    public override void Demolish(GameObject go)
    {
        Destroy(go);
    }
}
