/*
 * Saves an endless game while a save is left: it stores the level, the score and the transforms of
 * the rings on the fish, which Instantiator, ScoreControl and EndlessScore read back, then uses up
 * one save.
 */
using UnityEngine;

[System.Serializable]
public class StoreRings : MonoBehaviour {
  [System.NonSerialized]
  public static int ringNumber;
  [System.NonSerialized]
  public static UnityEngine.GameObject[] offRings;
  [System.NonSerialized]
  public static UnityEngine.GameObject[] ringsToStore;
  [System.NonSerialized]
  public static Vector3[] ringsPosition;
  [System.NonSerialized]
  public static Quaternion[] ringsRotation;
  public StoreRings ():
    base () {
  }
  public virtual void Start() {}
  public virtual void Update() {}
  public virtual void Save() {
    if (SaveNumber.saveNumber > 0) {
      offRings = GameObject.FindGameObjectsWithTag("OffSwordFish");
      ringsToStore = GameObject.FindGameObjectsWithTag("OnSwordFish");
      // Counts only the rings scored in the current level; e.g. level 2 with score 207 stores 7.
      ringNumber = ScoreControl.score - ScoreControl.endlessLevel * 100;
      GetRingTransform();
      StoreRingData();
      SaveNumber.saveNumber--;
      Debug.Log("Game is saved");
    }
  }
  public virtual void GetRingTransform() {
    ringsPosition = new Vector3[ringNumber];
    ringsRotation = new Quaternion[ringNumber];
    int cnt;
    // Requires at least ringNumber objects tagged OnSwordFish; it stores the first ringNumber the
    // lookup returned.
    for (cnt = 0; cnt < ringNumber; cnt++) {
      ringsPosition[cnt] = ringsToStore[cnt].transform.position;
      ringsRotation[cnt] = ringsToStore[cnt].transform.rotation;
    }
  }
  public virtual void StoreRingData() {
    PlayerPrefs.SetInt("Endless Level", ScoreControl.endlessLevel);
    PlayerPrefs.SetInt("Endless Score", ScoreControl.score);
    PlayerPrefs.SetInt("Number", ringNumber);
    PlayerPrefsX.SetVector3Array("Positions", ringsPosition);
    PlayerPrefsX.SetQuaternionArray("Rotations", ringsRotation);
  }
  public virtual void Main() {}
}
