/*
 * Runs the round clock: Start reads the mode saved under "Mode", and each frame Update calls
 * Countdown, DisplayTime and EndGame in that order. In time attack the static timer adds frame
 * time until EndGame starts filling waitTime, which stops the count. Two seconds after that
 * starts, the time is saved and the "gameOver" scene loads.
 */
using UnityEngine;
using UnityEngine.UI;

[System.Serializable]
public class TimeControl : MonoBehaviour
{
  private Text timeText;
  [System.NonSerialized]
  static public float timer;
  private int timerShown;
  private string mode;
  private float waitTime;

  public virtual void Awake()
  {
    timeText = (Text)GetComponent(typeof(Text));
  }

  public virtual void Start()
  {
    mode = GetMode();
    waitTime = 0;
    timer = 0;
  }

  public virtual void Update()
  {
    Countdown();
    DisplayTime();
    EndGame();
  }

  public virtual string GetMode()
  {
    return PlayerPrefs.GetString("Mode");
  }

  public virtual void SaveTime()
  {
    PlayerPrefs.SetFloat("Time", Mathf.Round(timer * 100) / 100);
  }

  public virtual void Countdown()
  {
    // Only time-attack rounds count up, and only until the end countdown starts; SaveTime rounds
    // the time to two decimals.
    if (mode == "TIME ATTACK" && (waitTime == 0)) {
      timer += 1 * Time.deltaTime;
    }
    else {
      if (mode == "ENDLESS") {
        timer = 0;
      }
    }
  }

  public virtual void EndGame()
  {
    // The round ends at exactly ten points above the level base, e.g. endlessLevel 0 and score 10
    // gives 10 - 0 = 10.
    if (mode != "ENDLESS" && (ScoreControl.score - ScoreControl.endlessLevel * 100 == 10)) {
      waitTime += 1 * Time.deltaTime;
    }
    if (waitTime >= 2) {
      SaveTime();
      UnityEngine.SceneManagement.SceneManager.LoadScene("gameOver");
    }
  }

  public virtual void DisplayTime()
  {
    // The cast truncates, so a timer of 12.7 shows "12".
    timerShown = (int)timer;
    if (mode == "TIME ATTACK") {
      timeText.text = timerShown.ToString();
      // Green while paused and white at normal speed; any other scale keeps the last colour.
      if (Time.timeScale == 0) {
        timeText.color = Color.green;
      }
      else {
        if (Time.timeScale == 1) {
          timeText.color = Color.white;
        }
      }
    }
    else {
      if (mode == "ENDLESS") {
        timeText.text = string.Empty;
      }
    }
  }
}
