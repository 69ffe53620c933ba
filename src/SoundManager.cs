/*
 * Groups audio clips by screen into inspector-editable classes and plays them through the single
 * AudioSource on the same GameObject, fetched in Start.
 */
using UnityEngine;

public class SoundManager : MonoBehaviour {

    //menu sounds
    [System.Serializable]
    public class MenuSounds
    {
        public AudioClip enterScene;
        public AudioClip buttonPress;
        public AudioClip exitScene;
        public AudioClip background;
    }

    //inAPP sounds
    [System.Serializable]
    public class InAppSounds
    {
        public AudioClip enterScene;
        public AudioClip buttonPress;
        public AudioClip buySuccess;
        public AudioClip buyFail;
        public AudioClip exitScene;
        public AudioClip background;
    }

    //levelManager sounds
    [System.Serializable]
    public class LevelManagerSounds
    {
        public AudioClip enterScene;
        public AudioClip buttonPress;
        public AudioClip exitScene;
    }

    //gameplay sounds
    [System.Serializable]
    public class GameplaySounds
    {
        public AudioClip[] HUDSounds;
        public AudioClip successSound;
        public AudioClip failSound;
    }


    public MenuSounds menuSounds;
    public InAppSounds inAppSounds;
    public LevelManagerSounds levelManagerSounds;
    public GameplaySounds gameplaySounds;
    AudioSource audioSource;

    // Use this for initialization
    void Start () {
        // Every method below uses this source, so calling them before Start, or without an
        // AudioSource component, throws.
        audioSource = GetComponent<AudioSource>(); //get object audio source manager
    }

    public void PlaySound(AudioClip sound, float volume)
    {
        // PlayOneShot layers the clip over current playback without replacing the assigned clip.
        audioSource.PlayOneShot(sound, volume);
    }

    public void PlayMusic(AudioClip music, bool applyLoop = true)
    {
        // Swapping the clip stops any current music, so the new clip starts from the beginning.
        audioSource.clip = music;
        audioSource.loop = applyLoop;
        audioSource.Play();
    }

    public void ClearAudioSource()
    {
        // Emptying the clip afterwards means a later Play call has nothing to resume.
        audioSource.Stop();
        audioSource.clip = null;
        audioSource.loop = false;
    }

    public void PlayNothing()
    {
        // Unlike ClearAudioSource, this skips Stop and calls Play with an empty clip.
        audioSource.clip = null;
        audioSource.loop = false;
        audioSource.Play();
    }
}
