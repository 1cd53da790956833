/*
 * Reads the saved "Time" and "Shortest Time", keeps and stores the lower one, and shows both.
 */
using UI =UnityEngine.UI;

using UnityEngine;

[System.Serializable]
public class ShortestTimeControl : MonoBehaviour {
  private float currentTime;
  private float shortestTime;
  private UI::Text timeText;
  public ShortestTimeControl ():
    base () {
  }
  public virtual void Start() {
    timeText = (UI::Text)(this.GetComponent(typeof(UI::Text)));
    currentTime = GetCurrentTime();
    shortestTime = GetShortestTime();
    CheckShortestTime();
    DisplayTime();
  }
  public virtual void Update() {}
  public virtual float GetCurrentTime() {
    return PlayerPrefs.GetFloat("Time");
  }
  public virtual void SaveShortestTime() {
    PlayerPrefs.SetFloat("Shortest Time", shortestTime);
  }
  public virtual float GetShortestTime() {
    return PlayerPrefs.GetFloat("Shortest Time", 0f);
  }
  public virtual void CheckShortestTime() {
    // A best of 0 counts as none: current 42 with best 0 sets 42, 30 with best 42 sets 30, and 50
    // with best 42 keeps 42.
    if (currentTime <= shortestTime) {
      shortestTime = currentTime;
      SaveShortestTime();
    } else {
      if (shortestTime == 0) {
        shortestTime = currentTime;
        SaveShortestTime();
      }
    }
  }
  public virtual void DisplayTime() {
    timeText.text = "Time Taken: " + currentTime + "s" + "\n Shortest Time: " + shortestTime + "s";
  }
  public virtual void Main() {}
}
