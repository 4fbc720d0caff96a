using UnityEngine;

/// <summary>
/// Object that plays and manages sounds
/// </summary>
public class SoundsControll : MonoBehaviour {

    private static SoundsControll instance = null;
    public static SoundsControll Instance {
        get { return instance; }
    }

    public AudioSource snapAudioSource_;
    public AudioSource buttonAudioSource_;
    public AudioSource bonesAudioSource_;
    public bool mute_;


    /// <summary>
    /// Keeps one instance across scene loads. Any later copy destroys its own GameObject, so only
    /// the first survives.
    /// </summary>
    void Awake() {
        if (instance != null && instance != this) {
            Destroy(gameObject);
        }
        else {
            instance = this;
            DontDestroyOnLoad(gameObject);
            // Any nonzero SoundsMute value means muted, and a missing key means sound on. It is
            // read once, by the first instance.
            if (SPlayerPrefs.GetInt("SoundsMute", 0) == 0) mute_ = false; else mute_ = true;
        }
    }

    // Plays sound when picking a card
    public void PlaySnap() {
        // Each Play method does nothing when muted or when its source is not assigned.
        if (mute_) return;
        if (!snapAudioSource_) return;
        snapAudioSource_.Play();
    }
     
    // Plays sound when collecting completed level
    public void PlayBones() {
        if (mute_) return;
        if (!bonesAudioSource_) return;
        bonesAudioSource_.Play();
    }

    // Plays sound when pressing the button
    public void PlayButton() {
        if (mute_) return;
        if (!buttonAudioSource_) return;
        buttonAudioSource_.Play();
    }

}
