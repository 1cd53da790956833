/*
 * Holds the shared save count, loaded with 10 as the default, shows it as e.g. "10x" and writes it
 * back every frame, so changes from StoreRings and RewardedAdControl persist.
 */
using UI =UnityEngine.UI;

using UnityEngine;

[System.Serializable]
public class SaveNumber : MonoBehaviour {
  private UI::Text saveText;
  [System.NonSerialized]
  public static int saveNumber;
  public SaveNumber ():
    base () {
  }
  public virtual void Start() {
    saveText = (UI::Text)(this.GetComponent(typeof(UI::Text)));
    saveNumber = GetSaveNumber();
  }
  public virtual void Update() {
    saveText.text = saveNumber + "x";
    SetSaveNumber();
  }
  public virtual int GetSaveNumber() {
    return PlayerPrefs.GetInt("SaveNumber", 10);
  }
  public virtual void SetSaveNumber() {
    PlayerPrefs.SetInt("SaveNumber", saveNumber);
  }
  public virtual void Main() {}
}
