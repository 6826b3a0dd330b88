/*
 * Editor-created asset holding one skill's name, mana cost and damage.
 */
using UnityEngine;

[CreateAssetMenu(fileName = "New VR Skill", menuName = "VRSkills/Skills")]
public class VRSkill : ScriptableObject {

    public string name;
    public int manaCost;
    public int damage;
}
