using UnityEngine;

/// <summary class="logicLight">
/// script représentatif du spotlight en ce qui concerne le detect de l'ennemi avec le raycast
/// </summary>
public class logicLight : MonoBehaviour
{
    public float raycastLength = 20f;
    public int numberOfRays = 360;
    public float coneAngle = 45f;
    public LayerMask layerMask;
    /// <summary>
    /// Reflects the latest ray sweep; detectedEnnemiID keeps the last enemy hit even after this
    /// turns false.
    /// </summary>
    public bool detectEnnemi;
    private int detectedEnnemiID;
    public Light spotLight;



    /// <summary function="Start">
    /// fonction pour recuperer des objets de la scène
    /// </summary>
    void Start()
    {
        
        spotLight = GetComponent<Light>();
    }

    /// <summary function="Update">
    /// fonction pour updater et gérer l'activation du spotlight avec le bouton + lancer la detection
    /// </summary>
    void Update()
    {
        
        if (Input.GetKeyDown(KeyCode.LeftControl))
        {
            // Left Ctrl toggles the light; while it is off, detection is cleared so no enemy
            // fires.
            spotLight.enabled = !spotLight.enabled;
        }

        // Lancer les raycasts que lorsque le spotlight est actif
        if (spotLight.enabled)
        {
            
            CastConeRays();
        }
        else{
            detectEnnemi = false;
        }
        
    }


    /// <summary function="CastConeRays">
    /// fonction pour executer le raycast du spotlight
    /// </summary>
    void CastConeRays()
    {
        // cancel 
        detectEnnemi = false;
        for (int i = 0; i < numberOfRays; i++)
        {

            // The rays spread evenly across the cone, from -coneAngle/2 up to just under +coneAngle/2.
            float rayRotation = Mathf.Clamp((i * coneAngle) / numberOfRays - coneAngle / 2, -coneAngle / 2, coneAngle / 2);
            Vector3 rayDirection = Quaternion.Euler(0,rayRotation,0) * transform.forward;
            
            
            

            RaycastHit hit;

            Vector3 lightPosition = transform.position;
            
            // Hits use a fixed length of 10; raycastLength only sets how far a missed ray is
            // drawn.
            if (Physics.Raycast(lightPosition, rayDirection, out hit, 10f))
            {
                


                
                Debug.DrawLine(lightPosition, hit.point, Color.red, 0);
                if(hit.collider.CompareTag("ennemie")){
                    
                    detectEnnemi = true;
                    // Objects tagged "ennemie" are expected to carry an Ennemie component.
                    detectedEnnemiID = hit.collider.GetComponent<Ennemie>().ennemyID;
                }
 



            }
            else 
            {
                Debug.DrawRay(lightPosition, rayDirection * raycastLength, Color.green, 0);

            }
        }
    }
    
    /// <summary function="getDetectEnnemi">
    /// fonction permettant de savoi si l'on detect un ennemi avec le raycast
    /// </summary>
    /// <returns></returns>
    public bool getDetectEnnemi(){
        return detectEnnemi;
    }

    /// <summary function="getDetectedEnnemiID">
    /// fonction pour recuperer l'id d'un ennemi detecté
    /// </summary>
    /// <returns> id de l'ennemi detecté </returns>
    public int getDetectedEnnemiID(){
        return detectedEnnemiID;
    }
}
