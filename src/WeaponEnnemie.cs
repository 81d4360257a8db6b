using System.Collections;
using System.Collections.Generic;
using UnityEngine;

/// <summary class="WeaponEnnemie">
/// script représentatif de l'arme des ennemis
/// </summary>
public class WeaponEnnemie : MonoBehaviour
{
    public Transform gunBarrel;
    public GameObject bulletPrefab;
    public float shotPower = 100.0f;


    public float fireRate = 1;

    private bool canShoot = true;
    public SoundController audioGun;




    private void Start()
    {
    }



    /// <summary function="tire">
    /// fonction pour declencher le tir apres le cooldown déclenché par le spotlight
    /// </summary>
    public void tire(){


        // tire is called every frame while this enemy is lit, so canShoot is what limits it to one
        // shot per fireRate seconds, one per second by default.
        if (canShoot)

        {
            
            // appeler le canon pour tirer
            Shoot();
            StartCoroutine(FireRateCooldown());
        }
    }

    /// <summary function="Shoot">
    /// fonction pour créer des balles sur la scene
    /// </summary>
    void Shoot(){
        GameObject bullet = Instantiate(bulletPrefab, gunBarrel.position, gunBarrel.rotation);
        
        audioGun.playgunshot();
        

        
        // Same axis rule as the player's weapon: bullets leave along the barrel's negative forward
        // axis.
        bullet.GetComponent<Rigidbody>().AddForce(-gunBarrel.forward * shotPower, ForceMode.Impulse);
        // Bullets that hit nothing are removed after 3 seconds.
        Destroy(bullet, 3.0f);
    }

    /// <summary function="FireRateCooldown">
    /// fonction de cooldown en ce qui concerne le taux de tir des ennemis avec un temps d'attente
    /// </summary>
    /// <returns></returns>
    private IEnumerator FireRateCooldown()
    {
        canShoot = false;
        yield return new WaitForSeconds(fireRate);
        canShoot = true;
    }
}
