/*
 * Handles menu buttons, the pause overlay and scene changes. Start calls GetNecessaryObjects once
 * to find the scene objects by tag or name and then hides the sub menu and pop-ups. Update shows
 * or hides the pause overlay from Time.timeScale, so a pause set from any code shows up here.
 * PlayEndless and PlayTimeAttack store the chosen mode under "Mode", which TimeControl reads when
 * the next scene starts. The "Status" pref sends a player who has not played before to the help
 * scene before their first endless game.
 */
using UnityEngine;

[System.Serializable]
public class UIControl : MonoBehaviour
{
  private GameObject[] pausedObjects;
  private GameObject hiddenPausedObject;
  private GameObject[] hiddenEndless;
  private GameObject[] subMenuObjects;
  private GameObject[] mainMenuObjects;
  private GameObject displayBox;
  private GameObject gameSaved;
  private GameObject milestone;
  private string status;
  [System.NonSerialized]
  static public bool isPaused;
  [System.NonSerialized]
  static public string displayString;
  [System.NonSerialized]
  static public string mode;

  public virtual void Awake()
  {
  }

  public virtual void Start()
  {
    GetNecessaryObjects();
    // Time.timeScale is global and stays the same across scene loads, so without this a scene
    // loaded while paused would stay frozen.
    Time.timeScale = 1;
    foreach (GameObject o in subMenuObjects)
    {
      o.SetActive(false);
    }
    if (displayBox != null) {
      displayBox.SetActive(false);
    }
    // Unlike the display box, these objects have no null check, so they must exist in every scene
    // using this component or Start throws.
    gameSaved.SetActive(false);
    milestone.SetActive(false);
  }

  public virtual void Update()
  {
    // Only the exact values 0 and 1 change the overlay; any other time scale leaves it as it is.
    if (Time.timeScale == 0) {
      ShowPaused();
    }
    else {
      if (Time.timeScale == 1) {
        HidePaused();
      }
    }
  }

  public virtual void GetNecessaryObjects()
  {
    // The singular lookup returns only one tagged object, and these Find calls only see objects
    // that are active when Start runs.
    hiddenPausedObject = GameObject.FindGameObjectWithTag("HideOnPaused");
    hiddenEndless = GameObject.FindGameObjectsWithTag("EndlessButton");
    subMenuObjects = GameObject.FindGameObjectsWithTag("SubMenu");
    mainMenuObjects = GameObject.FindGameObjectsWithTag("MainMenu");
    pausedObjects = GameObject.FindGameObjectsWithTag("ShowOnPaused");
    displayBox = GameObject.Find("Display Box");
    gameSaved = GameObject.Find("Game Saved");
    milestone = GameObject.Find("Milestone");
    // If "Status" has never been saved, the player counts as "New".
    status = PlayerPrefs.GetString("Status", "New");
  }

  public virtual void TogglePausing()
  {
    // Switches only between exactly 1 and 0, so a call at any other time scale does nothing.
    if (Time.timeScale == 1) {
      Time.timeScale = 0;
      isPaused = true;
      ShowPaused();
    }
    else {
      if (Time.timeScale == 0) {
        Time.timeScale = 1;
        isPaused = false;
        HidePaused();
      }
    }
  }

  public virtual void ShowPaused()
  {
    if (mode == "ENDLESS") {
      foreach (GameObject o in hiddenEndless)
      {
        o.SetActive(false);
      }
    }
    foreach (GameObject p in pausedObjects)
    {
      p.SetActive(true);
      // The single hidden object changes only inside the loop, so it keeps its state when no
      // "ShowOnPaused" objects were found.
      hiddenPausedObject.SetActive(false);
    }
  }

  public virtual void HidePaused()
  {
    if (mode == "ENDLESS") {
      foreach (GameObject o in hiddenEndless)
      {
        o.SetActive(true);
      }
    }
    foreach (GameObject p in pausedObjects)
    {
      p.SetActive(false);
      hiddenPausedObject.SetActive(true);
    }
  }

  public virtual void RestartLevel()
  {
    UnityEngine.SceneManagement.SceneManager.LoadScene("main");
  }

  public virtual void PlayEndless()
  {
    mode = "ENDLESS";
    SaveMode(mode);
    // A new player goes to help first, and LeaveHelp then starts the endless game.
    if (status == "New") {
      UnityEngine.SceneManagement.SceneManager.LoadScene("help");
    }
    else {
      UnityEngine.SceneManagement.SceneManager.LoadScene("main");
    }
  }

  public virtual void PlayTimeAttack()
  {
    mode = "TIME ATTACK";
    SaveMode(mode);
    UnityEngine.SceneManagement.SceneManager.LoadScene("main");
  }

  public virtual void LeaveHelp()
  {
    // Leaving help for the first time saves "Not New" and starts endless mode, so later
    // PlayEndless calls go straight to "main".
    if (status == "New") {
      status = "Not New";
      PlayerPrefs.SetString("Status", status);
      mode = "ENDLESS";
      SaveMode(mode);
      UnityEngine.SceneManagement.SceneManager.LoadScene("main");
    }
    else {
      UnityEngine.SceneManagement.SceneManager.LoadScene("mainMenu");
    }
  }

  public virtual void GoToMainMenu()
  {
    UnityEngine.SceneManagement.SceneManager.LoadScene("mainMenu");
  }

  public virtual void GoToTimeAttack()
  {
    UnityEngine.SceneManagement.SceneManager.LoadScene("leaderboardTimeAttack");
  }

  public virtual void GoToLeaderboard()
  {
    UnityEngine.SceneManagement.SceneManager.LoadScene("leaderboard");
  }

  public virtual void GoToHelp()
  {
    UnityEngine.SceneManagement.SceneManager.LoadScene("help");
  }

  public virtual void GoToSubMenu()
  {
    foreach (GameObject o in subMenuObjects)
    {
      o.SetActive(true);
    }
    foreach (GameObject o in mainMenuObjects)
    {
      o.SetActive(false);
    }
  }

  public virtual void ReturnToMainMenu()
  {
    foreach (GameObject o in subMenuObjects)
    {
      o.SetActive(false);
    }
    foreach (GameObject o in mainMenuObjects)
    {
      o.SetActive(true);
    }
  }

  public virtual void SaveMode(string mode)
  {
    PlayerPrefs.SetString("Mode", mode);
  }

  public virtual void SaveStatus(string mode)
  {
    PlayerPrefs.SetString("Status", status);
  }

  public virtual void DisplayBox()
  {
    // A saveNumber of 0 opens the display box with the "First" message; any other value shows the
    // "Game Saved" object.
    if (SaveNumber.saveNumber == 0) {
      DisplayBoxController.displayString = "First";
      displayBox.SetActive(true);
    }
    else {
      gameSaved.SetActive(true);
    }
  }

  public virtual void CloseDisplayBox()
  {
    DisplayBoxController.displayString = "First";
    displayBox.SetActive(false);
  }
}
