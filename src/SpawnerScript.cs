using UnityEngine;

/// <summary class="SpawnerScript">
/// script permettant de faire apparaitre les capsules a des positions définies
/// </summary>
public class SpawnerScript : MonoBehaviour
{     
    public GameObject capsulePrefab; 

    /// <summary function="Start">
    /// fonction démarrage qui spawn les capsules
    /// </summary>
    void Start()
    {
        SpawnCapsules();
    }

    /// <summary function="SpawnCapsules">
    /// fonction qui instancie un par un les capsules sur leur spawnpoint
    /// </summary>
    void SpawnCapsules()
    {
        // Fixed world positions: each spawner places one capsule at every point, six in all, each
        // time Start runs.
        Vector3[] spawnpoints = new Vector3[]
        {
            new Vector3(218.830002f,11.9799995f,310.700012f),
            new Vector3(163.5f,11.9799995f,347.700012f),
            new Vector3(224.639999f,12.25f,292.01f),
            new Vector3(173.389999f,4.6500002f,223.1699980f),
            new Vector3(113.43f,5.4400001f,254.460007f),
            new Vector3(165.490005f,11.6699999f,361.78f)
        };
      
        foreach (Vector3 positionSpawn in spawnpoints)
        {
            // Capsules are created without a parent and with no rotation.
            Instantiate(capsulePrefab, positionSpawn, Quaternion.identity);
        }
    }
}
