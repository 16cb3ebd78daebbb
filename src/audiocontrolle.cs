/*
 * Plays the background clip at start, looping only when LookControlle is set. One-shot effects
 * play through a second source, so they never replace the music clip.
 */
using UnityEngine;
using UnityEngine.SceneManagement;

public class audiocontrolle : MonoBehaviour
{
    public AudioSource audioSourcedefundo;
    public AudioSource audioSourceSFX;
    public AudioClip audioClipdefundo;

    public bool LookControlle;

    // Start is called before the first frame update
    void Start()
    {
        this.audioSourcedefundo.clip = audioClipdefundo;
        this.audioSourcedefundo.loop = LookControlle;
        this.audioSourcedefundo.Play();
    }

    public void ToqueSFX(AudioClip clips)
    {
        audioSourceSFX.PlayOneShot(clips);
    }


}
