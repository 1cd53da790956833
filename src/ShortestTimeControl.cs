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
    float time;
    time = 0f;
    time = PlayerPrefs.GetFloat("Time");
    return time;
  }
  public virtual void SaveShortestTime() {
    float time;
    time = 0f;
    time = shortestTime;
    PlayerPrefs.SetFloat("Shortest Time", time);
  }
  public virtual float GetShortestTime() {
    float shortest;
    shortest = 0f;
    shortest = PlayerPrefs.GetFloat("Shortest Time", 0f);
    return shortest;
  }
  public virtual void CheckShortestTime() {
    // A stored 0 means no record yet; the else branch replaces it with the current time.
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
