using UnityEngine;

/// <summary>
/// Respawns the whole enemy wave whenever no enemy children remain.
/// </summary>
public class VRSpawner : MonoBehaviour
{
    // add the enemies here
    public GameObject[] enemies;
    // Use this for initialization
    void Start()
    {

    }

    void SpawnEnemies()
    {

        for (int i = 0; i < enemies.Length; ++i)
        {
            // Each enemy is parented here, so childCount reflects living enemies.
            GameObject generatedEnemy = Instantiate(enemies[i]);
            generatedEnemy.transform.SetParent(this.transform);

        }
    }   

    // Update is called once per frame
    void Update()
    {
        // the respawn script
        // only update enemies if current enemies = 0
        if(this.transform.childCount == 0)
            SpawnEnemies();


    }
}
