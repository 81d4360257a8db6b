using UnityEngine;
using UnityEngine.SceneManagement;


/// <summary class="MainMenu">
/// script qui affiche les possibilités pour le menu principal
/// </summary>
public class MainMenu : MonoBehaviour
{

    /// <summary function="PlayGame">
    /// fonction qui permet d'appuyer sur le bouton pour jouer et qui lance la scène du jeu
    /// </summary>
    public void PlayGame () 
    {
        // Scenes load by name, so each name here must match a scene included in the build.
        SceneManager.LoadScene("SampleScene");
    }

    /// <summary function="GoToSettingsMenu">
    /// fonction qui permet le changement de scène vers le menu des paramètres
    /// </summary>
    public void GoToSettingsMenu ()
    {
        SceneManager.LoadScene("SettingsMenu");
    }

    /// <summary function="GoToMainMenu">
    /// fonction pour revenir au menu de départ
    /// </summary>
    public void GoToMainMenu ()
    {
        SceneManager.LoadScene("MainMenu");
    }

    /// <summary function="QuitGame">
    /// fonction pour quitter le jeu
    /// </summary>
    public void QuitGame ()
    {
        // Application.Quit has no effect in the editor; it only closes a built player.
        Application.Quit();
    }

}
