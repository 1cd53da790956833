/*
 * Outside ENDLESS mode, shows how many of the current level's ten rings are left; in ENDLESS mode
 * it clears the text.
 */
using UI =UnityEngine.UI;

using UnityEngine;

[System.Serializable]
public class RingsRemaining : MonoBehaviour {
  private UI::Text remainingText;
  private string mode;
  public RingsRemaining ():
    base () {
  }
  public virtual void Start() {
    mode = GetMode();
    remainingText = (UI::Text)(this.GetComponent(typeof(UI::Text)));
  }
  public virtual void Update() {
    if (mode != "ENDLESS") {
      // Example: level 1 with score 104 gives 10 - (104 - 100) = 6.
      remainingText.text = "RINGS LEFT: " + (10 - (ScoreControl.score - ScoreControl.endlessLevel * 100));
    } else {
      if (mode == "ENDLESS") {
        remainingText.text = string.Empty;
      }
    }
  }
  public virtual string GetMode() {
    return PlayerPrefs.GetString("Mode");
  }
  public virtual void Main() {}
}
