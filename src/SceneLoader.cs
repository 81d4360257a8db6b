using UnityEngine;
using UnityEngine.SceneManagement;

/// <summary class="SceneLoader">
/// script pour gerer le chargement et la navigation entre écran
/// </summary>
public class SceneLoader : MonoBehaviour
{
    /// <summary function="LoadScene">
    /// fonction pour lancer le jeu via a l'appuie du bouton
    /// </summary>
    public void LoadScene()
    {
        // PlayerController locks the cursor during play, so it is freed here before the game scene
        // loads.
        Cursor.visible = true;
        Cursor.lockState = CursorLockMode.None;
        SceneManager.LoadScene("SampleScene");
    }

    /// <summary function="backMenu">
    /// fonction pour revenir au menu jeux avec le bouton de menu
    /// </summary>
    public void backMenu()
    {
        Cursor.visible = true;
        Cursor.lockState = CursorLockMode.None;
        // Also frees the cursor so the menu buttons can be clicked after leaving the game.
        SceneManager.LoadScene("menu");
    }


}
