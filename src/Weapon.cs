using System.Collections;
using System.Collections.Generic;
using UnityEngine;


/// <summary class="Weapon">
/// script représentatif de l'arme
/// </summary>
public class Weapon : MonoBehaviour
{
    public Transform gunBarrel;
    public GameObject bulletPrefab;
    public float shotPower = 100.0f;

    public float fireRate;
    private bool canShoot = true;
    private Vector3 initialPosition;


    public SoundController audioGun;

    public int nbBalle;

    /// <summary function="Start">
    /// fonction de démarrage pour initialiser la pos de l'arme + nbb
    /// </summary>
    private void Start()
    {



        initialPosition = transform.localPosition;
        // Overrides any inspector value; reload refills to the same 30.
        nbBalle = 30;
    }

    /// <summary function="Update">
    /// fonction qui gere le check des activitées de l'arme les boutons et cooldown etc
    /// </summary>
    private void Update()
    {
        
        // Holding the button fires automatically, paced by fireRate; even with fireRate at 0 the
        // wait still yields, so at most one shot per frame.
        if (Input.GetMouseButton(0) && canShoot && nbBalle > 0)
        {

            
            Shoot();
            StartCoroutine(FireRateCooldown());
        }



        reload();
    }

    /// <summary function="Shoot">
    /// fonction de tir
    /// </summary>
    void Shoot(){
        GameObject bullet = Instantiate(bulletPrefab, gunBarrel.position, gunBarrel.rotation);
        

        audioGun.playgunshot();
        
        // Bullets are pushed along the barrel's negative forward axis, so the barrel transform
        // must face back toward the shooter.
        bullet.GetComponent<Rigidbody>().AddForce(-gunBarrel.forward * shotPower, ForceMode.Impulse);

        nbBalle -=1;

        // Bullets that hit nothing are removed after 3 seconds.
        Destroy(bullet, 3.0f);
    }

    /// <summary function="FireRateCooldown">
    /// fonction de cooldown pour le taux de tir
    /// </summary>
    private IEnumerator FireRateCooldown()
    {
        canShoot = false;
        yield return new WaitForSeconds(fireRate);
        canShoot = true;
    }

    /// <summary function="Viser">
    /// fonction de mouvemenet de l'arme lors de visée
    /// </summary>
    void Viser()
    {
        Vector3 aimPosition = initialPosition;
        aimPosition.x = 2.0f;
        transform.localPosition = aimPosition;
    }

    /// <summary function="ResetPosition">
    /// fonction affectant pos de l'arme
    /// </summary>
    void ResetPosition()
    {
        transform.localPosition = initialPosition;
    }

    /// <summary function="reload">
    /// fonction de reload trivial sans réel animation en fait qu'augmenter le chargeur
    /// </summary>
    void reload(){
        // R only refills a magazine that is not full, so no reload sound plays at 30.
        if(nbBalle < 30 && Input.GetKeyDown(KeyCode.R) ){
            nbBalle = 30;
            audioGun.playreload();
        }
    }

    /// <summary function="getNbBalle">
    /// fonction pour recuperer le nb de balle actuel d'apres des actions etc
    /// </summary>
    /// <returns> retourne le compteur de balle</returns>
    public int getNbBalle(){
        return nbBalle;
    }

}
