/*
 * Drives the music and sound toggle buttons: on enable it loads both settings and sets the sprites
 * on the objects named "Sound" and "Music"; the toggle methods flip a setting, update this
 * object's sprite and save it.
 */
using UI =UnityEngine.UI;

using UnityEngine;

[System.Serializable]
public class MusicControl : MonoBehaviour {
  private bool musicPlaying;
  private bool soundPlaying;
  [System.NonSerialized]
  public static bool toggledMusic;
  public UnityEngine.Sprite musicOn;
  public UnityEngine.Sprite musicOff;
  public UnityEngine.Sprite soundOn;
  public UnityEngine.Sprite soundOff;
  public MusicControl ():
    base () {
    musicPlaying = true;
    soundPlaying = true;
  }
  static MusicControl () {
  }
  public virtual void Start() {}
  /// <summary>
  /// Re-reading here brings this instance's flags in line with settings saved by other instances.
  /// </summary>
  public virtual void OnEnable() {
    musicPlaying = PlayerPrefsX.GetBool("Music", true);
    soundPlaying = PlayerPrefsX.GetBool("Sound", true);
    UI::Image soundImage;
    soundImage = (UI::Image)(GameObject.Find("Sound").GetComponent(typeof(UI::Image)));
    UI::Image musicImage;
    musicImage = (UI::Image)(GameObject.Find("Music").GetComponent(typeof(UI::Image)));
    if (soundPlaying) {
      soundImage.sprite = soundOn;
    } else {
      soundImage.sprite = soundOff;
    }
    if (musicPlaying) {
      musicImage.sprite = musicOn;
    } else {
      musicImage.sprite = musicOff;
    }
  }
  public virtual void Update() {}
  public virtual void ToggleMusic() {
    UI::Image img;
    // Changes the sprite on this object's own Image, so it acts on whichever button holds this
    // component.
    img = (UI::Image)(this.GetComponent(typeof(UI::Image)));
    if (musicPlaying) {
      img.sprite = musicOff;
      musicPlaying = false;
    } else {
      img.sprite = musicOn;
      musicPlaying = true;
    }
    // Signals MusicPlayer, which pauses or resumes and clears the flag; sound needs no signal
    // because its players read the setting on each play.
    toggledMusic = true;
    PlayerPrefsX.SetBool("Music", musicPlaying);
  }
  public virtual void ToggleSounds() {
    UI::Image img;
    img = (UI::Image)(this.GetComponent(typeof(UI::Image)));
    if (soundPlaying) {
      img.sprite = soundOff;
      soundPlaying = false;
    } else {
      img.sprite = soundOn;
      soundPlaying = true;
    }
    PlayerPrefsX.SetBool("Sound", soundPlaying);
  }
  public virtual void Main() {}
}
