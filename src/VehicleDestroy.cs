/*
 * Tracks a vehicle's health and turns zero health into a single fiery death. Vehicles without a
 * HeliController show the health bar only on levels 6 and 8. ApplyDamage lowers health and, the
 * first time it reaches zero, calls Death. Death lights the fire and blasts the rigidbody, then
 * after 1.5 seconds reports a loss to GameManager and removes this component.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class VehicleDestroy : MonoBehaviour
{
    public GameObject Fire;
    public GameObject HealthObj;
    public UnityEngine.UI.Image HealthBar;
    public Animator DamageTrigger;
    private bool Dead;
    public float Health = 100;
    void Awake()
    {
        if (!gameObject.GetComponent<HeliController>())
        {
            HealthObj.SetActive(false);
        }
    }
    void Start()
    {
        if (!gameObject.GetComponent<HeliController>())
        {
            if (GameManager.Instance.CurrentLevel == 6 || GameManager.Instance.CurrentLevel == 8)
            {
                HealthObj.SetActive(true);
            }
        }
    }

    public void Death()
    {
        Fire.SetActive(true);
        gameObject.GetComponent<Rigidbody>().mass = 200;
        Vector3 pos = Fire.transform.position;
        gameObject.GetComponent<Rigidbody>().AddExplosionForce(100000, pos, 0, 20);
        StartCoroutine(Loose());
    }
    public void ApplyDamage(float Damage)
    {
        Health -= Damage;
        // The fill assumes a maximum of 100 health, so 75 health shows a 0.75 bar.
        HealthBar.fillAmount = Health/100;
        DamageTrigger.SetTrigger("Damage");
        if (Health <= 0 && !Dead)
        {
            Dead = true;
            Death();
        }
    }

    IEnumerator Loose()
    {
        yield return new WaitForSeconds(1.5f);
        if (GameManager.Instance.GameStatus != "Loose")
        {
            GameManager.Instance.GameLoose();
        }
        Destroy(this);
    }
}
