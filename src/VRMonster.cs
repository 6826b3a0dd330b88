/*
 * Monster data asset holding starting health, contact damage range, per-hit experience range and
 * the prefabs that may drop on death.
 */
using UnityEngine;

[CreateAssetMenu(fileName ="New Monster", menuName ="VRMonster/Monster")]
public class VRMonster : ScriptableObject
{
    public string name;
    public float health;
    public int minDamage;
    public int maxDamage;
    public float minExperience;
    public float MaxExperience;
    public GameObject[] itemsDroppable;
}
