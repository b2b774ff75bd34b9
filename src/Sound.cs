using UnityEngine;

/// <summary>
/// Handles Sound
/// NOTE: Sound is played both with an AudioSource and with this class.
/// </summary>
public class Sound : MonoBehaviour {
    /// <summary>
    /// Set by the first Sound to start; PlaySound before that throws a null reference.
    /// </summary>
    static Sound instance;
    public AudioSource source;

    private void Start() {
        if (instance == null) {
            instance = this;
        }
    }

    public static void PlaySound(string _clip) {
        // Loads from a Resources "Sounds/Clips" folder; an unknown name leaves a null clip.
        AudioClip newAudioClip = Resources.Load<AudioClip>("Sounds/Clips/" + _clip);
        // Replacing the clip on one source cuts off any clip already playing.
        instance.source.clip = newAudioClip;
        instance.source.Play();
    }
}
