using UnityEngine;
using UnityEngine.SceneManagement;

/// <summary class="PlayerController">
/// script représentant le controleur du joueur avec l'ensemble des actions de celui ci
/// </summary>
public class PlayerController : MonoBehaviour
{
    public float moveSpeedIni = 6.0f;
    public float sensitivity = 8.0f;
    public float jumpForce = 5.0f;
    public float health = 6.0f;
    public float crouchingYScale = 0.5f;

    private bool canJump = true;
    private float verticalRotation;
    private float horizontalRotation;
    /// <summary>
    /// Crouch, sprint and their releases all overwrite this one value, so the latest key event
    /// wins: releasing Shift while crouched sets it back to 6.
    /// </summary>
    public float moveSpeed;
    private Rigidbody RigidbodyPlayer;
    private float iniYPosition;

    /// <summary>
    /// The starting field of view; the zoom returns to it when the right button is released.
    /// </summary>
    private float iniFieldOfView;


    /// <summary function="Start">
    /// fonction de démarrage recuperant des valeurs de bases
    /// </summary>
    private void Start()
    {
        Cursor.lockState = CursorLockMode.Locked;
        iniFieldOfView = Camera.main.fieldOfView;
        moveSpeed = moveSpeedIni;

        RigidbodyPlayer = GetComponent<Rigidbody>();
        // Physics may not tip the body over; yaw is set directly in HandleCameraMovement instead.
        RigidbodyPlayer.freezeRotation = true;

        iniYPosition = transform.localPosition.y;
    }


    /// <summary function="Update">
    /// fonction de update actant, le mouvement, angle camera, on loop l'ensemble des checks avec les actions
    /// </summary>
    private void Update()
    {

        // Movement, look and landing detection all stop once health reaches zero.
        if(health > 0.0f){
            MovePlayer();
            HandleCameraMovement();

            // canJump is only restored on the ground, so there is one jump per landing.
            if (IsGrounded() && !canJump && RigidbodyPlayer.velocity.y <= 0f) 
            {
                canJump = true; 
            }
        }





        if (canJump && Input.GetKeyDown(KeyCode.Space))
        {
            canJump = false;  // Désactivez le saut pour éviter les sauts multiples en l'air
            Jump();
        }





        // Appeler la fonction ChangeView tant que le clic droit est maintenu
        if (Input.GetMouseButton(1))
        {
            // A fixed 50 degree view is applied every frame while held; releasing the button
            // restores the starting value.
            ChangeView(50f);
            
        }else{
            Camera.main.fieldOfView = iniFieldOfView;
        }



        if (Input.GetKeyDown(KeyCode.C))
        {

            // Only the y scale changes, and releasing C sets it to 1.0, so the player is expected
            // to start at a y scale of 1.
            transform.localScale = new Vector3(transform.localScale.x, crouchingYScale, transform.localScale.z);
            // The downward impulse brings the shrunken body back onto the ground at once instead
            // of letting it fall.
            RigidbodyPlayer.AddForce(Vector3.down * 5.0f, ForceMode.Impulse);
            moveSpeed = 0.5f;
            Debug.Log(moveSpeed);
        

            

        }
        else if  (Input.GetKeyUp(KeyCode.C)){
            transform.localScale = new Vector3(transform.localScale.x, 1.0f, transform.localScale.z);
            moveSpeed = moveSpeedIni;
        }

        



    }

    /// <summary function="MovePlayer">
    /// fonction qui simule le mouvement du joueur selon les touches zqsd
    /// </summary>
    void MovePlayer()
    {
        float horizontalInput = Input.GetAxis("Horizontal");
        float verticalInput = Input.GetAxis("Vertical");

        // Translate uses local space by default, so this follows the player's yaw; at speed 6 and
        // 60 frames per second, full input moves 0.1 units per frame.
        Vector3 moveDirection = new Vector3(horizontalInput, 0f, verticalInput) * moveSpeed * Time.deltaTime;

        // Calcul du vecteur de déplacement sur la surface du sol
        if (IsGrounded())
        {
            RaycastHit hit;
            Physics.Raycast(transform.position, Vector3.down, out hit, 1.5f);
            // Projecting onto the ground normal keeps the motion along slopes rather than into
            // them.
            moveDirection = Vector3.ProjectOnPlane(moveDirection, hit.normal);
        }

        transform.Translate(moveDirection);





        // Sprint sets 9 on press and resets on release; both checks only run while health is above
        // zero.
        if (Input.GetKeyDown(KeyCode.LeftShift))
        {
            moveSpeed = 9.0f; // Augmentez la vitesse lorsque Shift est pressé
        }
        if (Input.GetKeyUp(KeyCode.LeftShift))
        {
            moveSpeed = moveSpeedIni; // Retour à la vitesse initiale lorsque Shift est relâché
        } 


    }

    /// <summary function="HandleCameraMovement">
    /// fonction qui permet le mouvemenet de la caméra selon la souris
    /// </summary>
    void HandleCameraMovement()
    {
        float mouseX = Input.GetAxis("Mouse X") * sensitivity;
        float mouseY = Input.GetAxis("Mouse Y") * sensitivity;

        horizontalRotation += mouseX;
        // Yaw turns the whole body so movement follows the view; pitch only turns the camera.
        transform.localRotation = Quaternion.Euler(0f, horizontalRotation, 0f);

        verticalRotation -= mouseY;
        // Pitch is held within plus or minus 90 degrees so the view cannot flip over.
        verticalRotation = Mathf.Clamp(verticalRotation, -90.0f, 90.0f);

        Vector3 previousCameraPosition = Camera.main.transform.position;

        Camera.main.transform.localRotation = Quaternion.Euler(verticalRotation, 0f, 0f);

        Camera.main.transform.position = transform.position + Vector3.up * 1.0f;

        float verticalCompensation = Camera.main.transform.position.y - previousCameraPosition.y;
        // Translate works in the camera's local space here, so with pitch applied this offset is
        // not purely vertical.
        Camera.main.transform.Translate(Vector3.down * verticalCompensation);
    }

    /// <summary function="IsGrounded">
    /// fonction permettant de savoir si le joueur n'est pas en l'air
    /// </summary>
    /// <returns> booléen pour indiquant si il rencontre bien le sol </returns>
    bool IsGrounded()
    {
        Collider col = GetComponent<Collider>();
        // A ray of half the collider height plus 0.1 means ground up to 0.1 below the collider's
        // bottom counts; a collider 2 high casts 1.1 from its centre.
        return Physics.Raycast(col.bounds.center, Vector3.down, col.bounds.extents.y + 0.1f);
    }

    /// <summary function="Jump">
    /// fonction qui permet de sauter via un forcemode jump
    /// </summary>
    void Jump()
    {
        RigidbodyPlayer.AddForce(Vector3.up * jumpForce, ForceMode.Impulse);
        canJump = false;
    }

    /// <summary function="Slide">
    /// fonction permettant de glisser
    /// </summary>
    void Slide()
    {
    }


    /// <summary function="ChangeView">
    /// fonction pour changer le FOV
    /// </summary>
    /// <param name="newFieldOfView"> valeur du nouveau FOV</param>
    void ChangeView(float newFieldOfView)
    {
        
        // Keeps the value between 1 and 179 degrees.
        newFieldOfView = Mathf.Clamp(newFieldOfView, 1f, 179f);
        Camera.main.fieldOfView = newFieldOfView;
    }

    /// <summary function="OnCollisionEnter">
    /// fonction déclenchée lors de collision, avec la vie
    /// </summary>
    /// <param name="collision"> variable qui représente l'objet de collision </param>
    void OnCollisionEnter(Collision collision)
    {
        if (collision.gameObject.CompareTag("Bullet"))
        {
            
            
            Destroy(collision.gameObject);
            // Each bullet costs 1 health, so the default 6 survives five hits.
            health -=1;
            Death();    
        }
    }

    /// <summary function="Death">
    /// fonction pour gerer la mort du joueur quand il rencontre une balle
    /// </summary>
    void Death(){
        if(health <= 0){
            if(RigidbodyPlayer != null){
                RigidbodyPlayer.isKinematic = true;
            }

            Destroy(gameObject, 0f);
            // The cursor is freed so the death screen's buttons can be used.
            Cursor.lockState = CursorLockMode.None;
            System.Threading.Thread.Sleep(20);
            SceneManager.LoadScene("menuMort");  

            
        }

      


    }


}
