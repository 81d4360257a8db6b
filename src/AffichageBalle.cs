using UnityEngine;
using UnityEngine.UI;

/// <summary class="AffichageBalle">
/// script pour gerer l'affichage du nb de balles
/// </summary>
public class AffichageBalle : MonoBehaviour
{
    public Weapon arme;
    public Text texteBalle;


    /// <summary class="Start">
    /// demarrage de la fonction en recherchant l'objet "Weapon"
    /// </summary>
    void Start()
    {
 
        // The weapon is looked up once by tag; if nothing carries the tag, arme keeps whatever the
        // inspector assigned.
        GameObject weaponObject = GameObject.FindWithTag("Weapon");

        if (weaponObject != null)
        {

            arme = weaponObject.GetComponent<Weapon>();
            Debug.Log(arme);
        }
        else
        {
            Debug.LogError("L'objet avec le tag 'Weapon' n'a pas été trouvé.");
        }
    }


    /// <summary class="Update">
    /// boucle pour maj en recuperant la valeur de l'arme et en modifient le text
    /// </summary>
    void Update()
    {   
        
        // Skipped while no weapon is linked, so the text keeps its last value.
        if(arme != null){
            int nbBalleArme = arme.getNbBalle();
            texteBalle.text = "Balles : " + nbBalleArme.ToString();
        }
        
    }
}
