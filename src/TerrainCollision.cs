using UnityEngine;

/// <summary class="TerrainCollision">
/// script pour gérer l'affichage des collisions avec le terrain lors de tir avec l'arme
/// </summary>
public class TerrainCollision : MonoBehaviour
{
    
    /// <summary function="Update">
    /// fonction pour un tir on raycast et on regarde si notre raycast touche un coolider qui a pour tag terrain
    /// </summary>
    private void Update()
    {

        

        RaycastHit hit;
        // Runs every frame, not only when firing, and only colliders on the "Terrain" layer are
        // hit.
        if (Physics.Raycast(Camera.main.ScreenPointToRay(Input.mousePosition), out hit, Mathf.Infinity, LayerMask.GetMask("Terrain")))
        {
            // Collision avec le terrain
            Vector3 hitPoint = hit.point;
            Debug.Log("Terrain Collision at: " + hitPoint);
        }
    }

}
