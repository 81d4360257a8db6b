using UnityEngine;
using UnityEngine.SceneManagement;

/// <summary class="Ennemie">
/// script représentant le controleur de l'ennemi avec ses actions
/// </summary>
public class Ennemie : MonoBehaviour
{

    public float health = 2;
    private Rigidbody enemyRigidbody;
    private logicLight light;
    public GameObject player;
    public WeaponEnnemie weaponEnnemie;

    /// <summary>
    /// Shared by every enemy: ennemyCount counts enemies whose Start has run, nbMort counts the
    /// dead, and the win test compares the two.
    /// </summary>
    private static int ennemyCount;
    public int ennemyID;

    private static int nbMort;


    /// <summary function="ResetCompteurs">
    /// remet les compteurs à zéro à chaque chargement de scène
    /// </summary>
    [RuntimeInitializeOnLoadMethod]
    static void ResetCompteurs()
    {
        // Static fields keep their values across scene loads, so both counters are zeroed on every
        // load; the handler is registered once, at startup.
        SceneManager.sceneLoaded += (scene, mode) => { ennemyCount = 0; nbMort = 0; };
    }


    /// <summary function="Start">
    /// fonction de démarrage inscrémentant le nb d'ennemie et leu donnant un id unique puis initialise des objets de la scène en référençant des objets déja existant
    /// </summary>
    void Start()
    {
        ennemyCount++;
        // IDs start at 1 in Start order and are unique within one scene load; logicLight reports
        // the enemy it saw by this ID.
        ennemyID = ennemyCount;
        
        enemyRigidbody = GetComponent<Rigidbody>();
        player = GameObject.FindWithTag("Player");


        // recuperer le spotlight
        GameObject spotlightObject = GameObject.FindGameObjectWithTag("spotlight");
        if (spotlightObject != null)
        {
            
            light = spotlightObject.GetComponent<logicLight>();
            Debug.Log(light);
        }


        GameObject weaponEnnemiePrefab = Resources.Load<GameObject>("WeaponEnnemiePrefab");
        // Each enemy creates its own weapon at its position, without a parent.
        GameObject newWeaponEnnemie = Instantiate(weaponEnnemiePrefab, transform.position, Quaternion.identity);
        weaponEnnemie = newWeaponEnnemie.GetComponent<WeaponEnnemie>();

        







    }

    /// <summary function="Update">
    /// fonction de update loopant pour tout les checks est verif dans les scripts
    /// </summary>
    void Update()
    {
        shootPlayer();
        
    }

    /// <summary function="OnCollisionEnter">
    /// fonction déclenchée lors de collision, avec la vie et la desctruction de l'ennemi
    /// </summary>
    /// <param name="collision"> variable qui représente l'objet de collision </param>
    void OnCollisionEnter(Collision collision)
    {
        if (collision.gameObject.CompareTag("Bullet") && health > 0)
        {

     
            
            // With the default health of 2, two hits kill.
            health -=1;
            Destroy(collision.gameObject);
            Death();

  
            
        }
    }


    /// <summary function="Death">
    /// fonction pour gerer la mort de l'ennemie, update le nb mort et check si c'est le win
    /// </summary>
    void Death(){
        if(health <= 0){
            if(enemyRigidbody != null){
                enemyRigidbody.isKinematic = true;
            }

            nbMort++;
            Debug.Log(nbMort);
            Debug.Log(ennemyCount);

            Destroy(gameObject, 0f);
            // Destroy is deferred to the end of the frame, so the win check still runs in this
            // call.
            verifWin();

            
        }


    }

    /// <summary function="shootPlayer">
    /// fonction de check pour faire le tir de l'ennemi sur le spotlight -> si le joueur n'est pas dans la lumière l'ennemi ne tire pas
    /// </summary>
    void shootPlayer(){

        if (light != null)
        {
            // Vérifiez si DetecteEnnemi est vrai
            if (light.getDetectEnnemi())
            {
                // Only the enemy whose ID the light recorded last fires; all the others hold fire.
                if(light.getDetectedEnnemiID() == this.ennemyID){
                    // The target keeps the enemy's own height so LookAt only turns it around the
                    // vertical axis.
                    Vector3 playerPosition = new Vector3(player.transform.position.x, transform.position.y, player.transform.position.z);

                    // This line causes the object to face the position of the target
                    transform.LookAt(playerPosition);
                

                    Debug.Log("ENEMIE N° : " + ennemyID + " TIREEE");
                    // tir
                    weaponEnnemie.tire();

                }

                
            }
        }
        else
        {
            Debug.LogError("LogicLight is null.");
        }

    }

    void verifWin(){
        // Enemies that have not run Start yet are not counted, so the win only covers enemies
        // already started in this scene.
        if(nbMort == ennemyCount){
            Cursor.lockState = CursorLockMode.None;
            SceneManager.LoadScene("win");  
        }
    }
    







   

    



}
