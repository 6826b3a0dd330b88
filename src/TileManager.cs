/*
 * Keeps a row of 15 copies of the first tile prefab along world z, 1.518 apart starting at -0.518.
 * Each time the player passes the threshold it adds one tile at the front and destroys the oldest.
 */
using UnityEngine;
using System.Collections.Generic;

public class TileManager : MonoBehaviour
{

    public GameObject[] tilePrefabs;
    private float SpawnZ = -0.518f;
    private float TileLength = 1.518f;
    private int NumOfScreenTiles = 15;

    private Transform playerTransform;
    private float SafeZone = 2.518f;
    private List<GameObject> activeTiles;
    // Use this for initialization
    void Start()
    {
        playerTransform = PlayerCapabilities.Instance.transform;
        activeTiles = new List<GameObject>();
        for (int i = 0; i < NumOfScreenTiles; i++)
        {
            SpawnTile(-1);
        }
    }

    // Update is called once per frame
    void Update()
    {
        // After the 15 start tiles SpawnZ is 22.252, so the right side is -0.518 and a tile is
        // added once player z exceeds 2.0. Each spawn moves the threshold up one tile length, to
        // 3.518 next.
        if (playerTransform.position.z - SafeZone > (SpawnZ - NumOfScreenTiles * TileLength))
        {
            SpawnTile(-1);
            DeleteTile();
        }
    }
    private void DeleteTile()
    {
        Destroy(activeTiles[0]);
        activeTiles.RemoveAt(0);
    }
    private void SpawnTile(int prefabIndex = -1)
    {
        GameObject go = Instantiate(tilePrefabs[0]);
        go.transform.SetParent(transform);
        go.transform.localScale = tilePrefabs[0].gameObject.transform.localScale;
        go.transform.position = Vector3.forward * SpawnZ;
        SpawnZ = SpawnZ + TileLength;
        activeTiles.Add(go);
    }
}
