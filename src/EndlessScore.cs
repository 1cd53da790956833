/*
 * Shows, every frame, the score StoreRings saved under "Endless Score", or 0 when none is saved.
 */
using UI =UnityEngine.UI;

using UnityEngine;

[System.Serializable]
public class EndlessScore : MonoBehaviour {
  private UI::Text endlessScore;
  public EndlessScore ():
    base () {
  }
  public virtual void Start() {
    endlessScore = (UI::Text)(this.GetComponent(typeof(UI::Text)));
  }
  public virtual void Update() {
    endlessScore.text = (GetEndlessScore()).ToString();
  }
  public virtual int GetEndlessScore() {
    return PlayerPrefs.GetInt("Endless Score", 0);
  }
  public virtual void Main() {}
}
