/*
 * Owns the shared score and endless level: it shows the score, stretches and raises the "Sword
 * Fish" object in ENDLESS mode, and every 100 points shows the milestone object and destroys the
 * rings on the fish.
 */
using UI =UnityEngine.UI;

using UnityEngine;

[System.Serializable]
public class ScoreControl : MonoBehaviour {
  private GameObject middleDetectorObject;
  private MiddleDetector middleDetectorScript;
  private GameObject swordFishes;
  private UI::Text scoreText;
  private string mode;
  private int ringDestroyer;
  private GameObject[] ringsOn;
  public GameObject milestone;
  [System.NonSerialized]
  public static int endlessLevel;
  [System.NonSerialized]
  public static int score;
  public ScoreControl ():
    base () {
  }
  public virtual void Start() {
    endlessLevel = PlayerPrefs.GetInt("Endless Level", 0);
    ringDestroyer = endlessLevel;
    // Each level is worth 100 points, so a saved level of 2 starts the score at 200.
    score = 100 * endlessLevel;
    mode = GetMode();
    scoreText = (UI::Text)(this.GetComponent(typeof(UI::Text)));
    swordFishes = GameObject.Find("Sword Fish");
  }
  public virtual void Update() {
    scoreText.text = score.ToString();
    if (Time.timeScale == 0) {
      scoreText.color = Color.green;
    } else {
      if (Time.timeScale == 1) {
        scoreText.color = Color.white;
      }
    }
    if (mode == "ENDLESS") {
      float speed;
      // Uses the points within the level; e.g. 40 gives a y scale of 1.5 and a height of 1.4.
      speed = 1 + (score - endlessLevel * 100) / 80f;
      Vector3 scale;
      scale = swordFishes.transform.localScale;
      scale.y = speed;
      swordFishes.transform.localScale = scale;
      float height;
      height = 1 + (score - endlessLevel * 100) / 100f;
      Vector3 position;
      position = swordFishes.transform.position;
      position.y = height;
      swordFishes.transform.position = position;
    }
    // Integer division: 199 is level 1 and 200 is level 2. Each frame with a level change clears
    // rings once and advances ringDestroyer by one.
    endlessLevel = score / 100;
    if (ringDestroyer != endlessLevel) {
      ringsOn = GameObject.FindGameObjectsWithTag("OnSwordFish");
      milestone.SetActive(true);
      for (int cnt = 0; cnt < ringsOn.Length; ++cnt) {
        Object.Destroy(ringsOn[cnt]);
      }
      ringDestroyer++;
    }
  }
  public virtual string GetMode() {
    return PlayerPrefs.GetString("Mode");
  }
  public virtual void Main() {}
}
