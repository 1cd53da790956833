/*
 * Spawns the rings at scene start, plus a small ring every three seconds. In ENDLESS mode with
 * rings saved by StoreRings, it rebuilds them at their stored transforms on top of ten fresh
 * rings; otherwise it places nine fresh rings at random x along y = -1.
 */
using UnityEngine;

[System.Serializable]
public class Instantiator : MonoBehaviour {
  public GameObject ring;
  public GameObject ringSmall;
  private int numberOfRings;
  private string mode;
  private Vector3[] storedRingsPosition;
  private Quaternion[] storedRingsRotation;
  public Instantiator ():
    base () {
  }
  public virtual void Awake() {
    mode = GetMode();
    InvokeRepeating("SpawnSmallRing", 3f, 3f);
    // GetRingsTransform must run before SpawnRing, which reads numberOfRings and the stored
    // arrays.
    GetRingsTransform();
    SpawnRing();
  }
  public virtual void Update() {}
  public virtual string GetMode() {
    return PlayerPrefs.GetString("Mode");
  }
  public virtual void SpawnSmallRing() {
    Vector3 ringSmallPosition;
    // Small rings appear at y = 5 and a random x between -2 and 2.
    ringSmallPosition = new Vector3(UnityEngine.Random.Range(-2f, 2f), 5f, 1f);
    Object.Instantiate(ringSmall, ringSmallPosition, ringSmall.transform.rotation);
  }
  public virtual void SpawnRing() {
    if (ring != null) {
      if (mode != "ENDLESS") {
        SpawnNoStoredRings();
      } else {
        if (numberOfRings != 0 && mode == "ENDLESS") {
          SpawnStoredRings();
        } else {
          if (numberOfRings == 0 && mode == "ENDLESS") {
            SpawnNoStoredRings();
          }
        }
      }
    }
  }
  public virtual void GetRingsTransform() {
    numberOfRings = PlayerPrefs.GetInt("Number", 0);
    storedRingsPosition = PlayerPrefsX.GetVector3Array("Positions");
    storedRingsRotation = PlayerPrefsX.GetQuaternionArray("Rotations");
  }
  public virtual void SpawnNoStoredRings() {
    int cnt;
    for (cnt = 0; cnt < 9; cnt++) {
      Vector3 spawnPosition;
      spawnPosition = new Vector3(UnityEngine.Random.Range(-1.7f, 1.7f), -1f, -0.0022f);
      Object.Instantiate(ring, spawnPosition, ring.transform.rotation);
    }
  }
  public virtual void SpawnStoredRings() {
    int cnt;
    for (cnt = 0; cnt < 10; cnt++) {
      Vector3 spawnPosition;
      spawnPosition = new Vector3(UnityEngine.Random.Range(-1.7f, 1.7f), -1f, -0.0022f);
      Object.Instantiate(ring, spawnPosition, ring.transform.rotation);
    }
    int ringNum;
    for (ringNum = 0; ringNum < numberOfRings; ringNum++) {
      GameObject returnedRing;
      // Requires both stored arrays to hold at least numberOfRings entries; restored rings are
      // tagged OnSwordFish as they were when saved.
      returnedRing = Object.Instantiate(ring, storedRingsPosition[ringNum], storedRingsRotation[ringNum]);
      // Only changes a score of 0, so it is set to the restored count at most once.
      if (ScoreControl.score == 0) {
        ScoreControl.score = numberOfRings;
      }
      returnedRing.tag = "OnSwordFish";
    }
  }
  public virtual void Main() {}
}
