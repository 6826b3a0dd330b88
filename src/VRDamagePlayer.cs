/*
 * Drains the player's health while a collider tagged Attackable stays in contact, and resets the
 * player's stats once health is at or below zero. Enter and exit only fire the UnityEvents.
 */
using System;
using UnityEngine;
using UnityEngine.Events;

public class VRDamagePlayer : MonoBehaviour
{
    [Header("Callbacks")]
    [SerializeField] public UnityEvent OnEnter;
    [SerializeField] public UnityEvent OnTick;
    [SerializeField] public UnityEvent OnExit;

    // Start is called before the first frame update
    void Start()
    {

    }

    // Update is called once per frame
    void Update()
    {
        if (PlayerCapabilities.Instance.health <= 0)
        {
            Debug.Log("I died!");
            ResetPlayer();
        }
    }

    private void OnTriggerStay(Collider other)
    {
        if (other.gameObject.tag == "Attackable")
        {
            System.Random rng = new System.Random();
            VRMonster monster = other.transform.GetComponent<VREnemy>().monster;
            // Next excludes maxDamage and the result is then scaled down: minDamage 10 and
            // maxDamage 60 remove 0.008 to 0.0472 health per physics step.
            PlayerCapabilities.Instance.health -= rng.Next(monster.minDamage, monster.maxDamage) / 1250f;
        }
    }
    private void OnTriggerEnter(Collider other)
    {
        if (OnEnter == null)
        {
            return;
        }
        OnEnter.Invoke();
    }
    private void OnTriggerExit(Collider other)
    {
        if (OnExit == null)
        {
            return;
        }
        OnExit.Invoke();
    }
    public bool OnDestruction()
    {
        return true;
    }
    public void ResetPlayer()
    {
        PlayerCapabilities.Instance.experience = 0.0f;
        PlayerCapabilities.Instance.health = 105.0f;
        PlayerCapabilities.Instance.status = "Peon";
        PlayerCapabilities.Instance.CurrentSpell = "None";

    }
}
