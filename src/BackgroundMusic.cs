using UnityEngine;

public class BackgroundMusic : MonoBehaviour
{
    private static BackgroundMusic instance = null;

    public static BackgroundMusic Instance
    {
        get {
            return instance;
        }
    }

    public AudioSource  audioSource;

    void Awake() {
        audioSource = GetComponent<AudioSource>();

        //singleton initialization
        if(instance != null && instance != this) {
            Destroy(this.gameObject);
            return;
        } else {
            instance = this;
        }

        //dont destroy music during level loading
        DontDestroyOnLoad(this.gameObject);

        //check if music should mute or not
        if(SPlayerPrefs.GetInt("MusicMute", 0) == 0)
            audioSource.mute = false;
        else
            audioSource.mute = true;
    }
}
