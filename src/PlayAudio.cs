/*
 * Plays the assigned audio source when PlayAudi is called, unless the saved "Sound" setting is
 * off; it reads the setting on every call.
 */
using UnityEngine;

[System.Serializable]
public class PlayAudio : MonoBehaviour {
  public AudioSource audioSource;
  private bool musicPlaying;
  private bool soundPlaying;
  public PlayAudio ():
    base () {
    musicPlaying = true;
    soundPlaying = true;
  }
  public virtual void Start() {}
  public virtual void Update() {}
  public virtual void PlayAudi() {
    soundPlaying = PlayerPrefsX.GetBool("Sound", true);
    if (soundPlaying) {
      audioSource.Play();
    }
  }
  public virtual void Main() {}
}
