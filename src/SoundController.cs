using UnityEngine;

/// <summary class="SoundController">
/// script qui gere le son
/// </summary>
public class SoundController : MonoBehaviour
{
    public AudioClip gunshotSound;
    public AudioClip reload;
    public AudioSource audioSource;

    /// <summary class="Start">
    /// fonction de demarrage pour recuperer les composants sonores
    /// </summary>
    private void Start()
    {
        // Replaces the inspector value with this object's own AudioSource; if there is none, the
        // play methods below fail on a null source.
        audioSource = GetComponent<AudioSource>();

        if (audioSource == null)
        {
            Debug.LogError("AudioSource non trouvé. Assurez-vous qu'un AudioSource est attaché à cet objet.");
        }
    }


    /// <summary function="playgunshot">
    /// fonction wrapp pour jouer le gunshot
    /// </summary>
    public void playgunshot(){
        // Wrappers only forward to the methods below.
        PlayGunshotSound();
    }

    /// <summary function="playreload">
    /// fonction wrapp pour jouer le reload
    /// </summary>
    public void playreload(){
        PlayreloadSound();
    }

    /// <summary function="PlayGunshotSound">
    /// fonction pour jouer le gunhsot
    /// </summary>
    public void PlayGunshotSound()
    {
        // PlayOneShot layers clips instead of cutting the one playing, so rapid shots overlap.
        audioSource.PlayOneShot(gunshotSound);
    }

    /// <summary function="PlayreloadSound">
    /// fonction pour jouer le reload
    /// </summary>
    public void PlayreloadSound(){
        audioSource.PlayOneShot(reload);
    }
}
