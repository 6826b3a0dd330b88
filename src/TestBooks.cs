using TMPro;
using UnityEngine;

/// <summary>
/// Spawns each item prefab and stores it straight in the inventory. With more than eight items, the
/// extra ones are left in the world.
/// </summary>
public class TestBooks : MonoBehaviour
{
    public GameObject[] items;
    private GameObject[] books;


    // Start is called before the first frame update
    void Start()
    {
        books = new GameObject[items.Length];
        for (int i = 0; i < items.Length; i++)
        {
            books[i] = Instantiate(items[i]);
        }

        // configure prefab
        for (int i = 0; i < items.Length; i++)
        {
            ItemDisplay itemDisplay = books[i].transform.gameObject.GetComponent<ItemDisplay>();

            // Hides the button panel, since the stored item is not being grasped.
            books[i].transform.GetChild(0).transform.GetChild(0).transform.gameObject.SetActive(false);
            Debug.Log(books[i].transform.GetChild(0).name);

            itemDisplay.item.Store(books[i].transform.gameObject);
        }
    }

    // Update is called once per frame
    void Update()
    {

    }
}
