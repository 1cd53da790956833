/*
 * Hides its object three seconds of scaled time after each activation; OnEnable restarts the timer
 * every time.
 */
using UnityEngine;

[System.Serializable]
public class GameSaved : MonoBehaviour {
  private float stayTime;
  public GameSaved ():
    base () {
  }
  public virtual void Start() {}
  public virtual void Update() {
    stayTime += 1 * Time.deltaTime;
    if (stayTime > 3) {
      this.gameObject.SetActive(false);
    }
  }
  public virtual void OnEnable() {
    stayTime = 0f;
  }
  public virtual void Main() {}
}
