/*
 * Shows one of four fixed messages in a UI Text, chosen each frame from the static displayString
 * that RewardedAdControl sets after an ad attempt.
 */
using UI =UnityEngine.UI;

using UnityEngine;

[System.Serializable]
public class DisplayBoxController : MonoBehaviour {
  private UI::Text displayText;
  [System.NonSerialized]
  public static string displayString;
  public DisplayBoxController ():
    base () {
  }
  public virtual void Start() {
    // Start resets the shared state to "First"; any value other than the four handled ones leaves
    // the text unchanged.
    displayString = "First";
    displayText = (UI::Text)(this.GetComponent(typeof(UI::Text)));
  }
  public virtual void Update() {
    if (displayString == "First") {
      displayText.text = "Do you want to watch a video to earn a free save? It could be fun.";
    } else {
      if (displayString == "Rewatch") {
        displayText.text = "Do you want to watch another video for yet another free save?";
      } else {
        if (displayString == "Skipped") {
          displayText.text = "Oh, you skipped the video? No free save for you. Try again?";
        } else {
          if (displayString == "Failed") {
            displayText.text = "Oops, something went wrong. Try again?";
          }
        }
      }
    }
  }
  public virtual void Main() {}
}
