/*
 * Adjusts the scene to the saved play mode at start and offers CreateRing and BinRing to add or
 * remove a loose ring.
 */
using UnityEngine;

[System.Serializable]
public class ModeControl : MonoBehaviour {
  private GameObject[] endlessButtons;
  public GameObject ringPrefab;
  public GameObject timeIcon;
  public GameObject scoreIcon;
  private string mode;
  public ModeControl ():
    base () {
  }
  public virtual void Start() {
    mode = GetMode();
    // Outside ENDLESS every EndlessButton-tagged object is destroyed; ENDLESS hides the time icon,
    // TIME ATTACK hides the score icon, and any other mode keeps both.
    if (mode != "ENDLESS") {
      endlessButtons = GameObject.FindGameObjectsWithTag("EndlessButton");
      for (int cnt = 0; cnt < endlessButtons.Length; ++cnt) {
        Object.Destroy(endlessButtons[cnt]);
      }
    }
    if (mode == "ENDLESS") {
      timeIcon.SetActive(false);
    } else {
      if (mode == "TIME ATTACK") {
        scoreIcon.SetActive(false);
      }
    }
  }
  public virtual void Update() {}
  public virtual void CreateRing() {
    Vector3 ringPosition;
    ringPosition = new Vector3(UnityEngine.Random.Range(-1.4f, 1.4f), -1f, -0.0022f);
    int ringNumber;
    ringNumber = 0;
    UnityEngine.GameObject[] offRings;
    offRings = GameObject.FindGameObjectsWithTag("OffSwordFish");
    int i;
    i = 0;
    for (; i < offRings.Length; ++i) {
      ringNumber++;
    }
    // The loop counts the OffSwordFish rings; e.g. 9 loose rings allow one more, 10 or more spawn
    // nothing.
    if (ringNumber < 10) {
      Object.Instantiate(ringPrefab, ringPosition, ringPrefab.transform.rotation);
    }
  }
  public virtual void BinRing() {
    GameObject ring;
    // Removes whichever OffSwordFish ring the tag lookup returns first.
    ring = GameObject.FindGameObjectWithTag("OffSwordFish");
    Object.Destroy(ring, 0f);
  }
  public virtual string GetMode() {
    return PlayerPrefs.GetString("Mode");
  }
  public virtual void Main() {}
}
