/*
 * Plays music at start if enabled; whenever MusicControl raises toggledMusic, re-reads the
 * setting, pauses or resumes to match, and clears the flag.
 */
using UnityEngine;

[System.Serializable]
public class MusicPlayer : MonoBehaviour {
  private AudioSource audioSource;
  private bool musicPlaying;
  public MusicPlayer ():
    base () {
  }
  public virtual void Start() {
    audioSource = (AudioSource)(this.GetComponent(typeof(AudioSource)));
    musicPlaying = PlayerPrefsX.GetBool("Music", true);
    if (musicPlaying) {
      audioSource.Play();
    }
  }
  public virtual void Update() {
    if (MusicControl.toggledMusic) {
      musicPlaying = PlayerPrefsX.GetBool("Music", true);
      if (!musicPlaying && audioSource.isPlaying) {
        // Pause keeps the playback position, so re-enabling resumes where it stopped.
        audioSource.Pause();
      } else {
        if (musicPlaying && !audioSource.isPlaying) {
          audioSource.Play();
        }
      }
      MusicControl.toggledMusic = false;
    }
  }
  public virtual void Main() {}
}
