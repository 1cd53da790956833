/*
 * Sits on a child of a ring and watches for a box collider of "Sword Fish 1" or "Sword Fish 2".
 * Entry adds one to the shared score, tags the parent ring OnSwordFish and sets onRingFactor to
 * 0.7, which BubbleControl subtracts from its push; exit undoes each of these.
 */
using UnityEngine;

[System.Serializable]
public class MiddleDetector : MonoBehaviour {
  private GameObject swordFish1;
  private GameObject swordFish2;
  private GameObject ring;
  private GameObject[] spawnRings;
  [System.NonSerialized]
  public float onRingFactor;
  [System.NonSerialized]
  public bool didRingEnter;
  [System.NonSerialized]
  public bool didRingExit;
  public MiddleDetector ():
    base () {
  }
  public virtual void Start() {
    GetNecessaryComponents();
    onRingFactor = 0;
  }
  public virtual void Update() {}
  public virtual void GetNecessaryComponents() {
    ring = this.transform.parent.gameObject;
    swordFish1 = GameObject.Find("Sword Fish 1");
    swordFish2 = GameObject.Find("Sword Fish 2");
  }
  public virtual void OnTriggerEnter2D(Collider2D other) {
    if ((other.gameObject == swordFish1) || (other.gameObject == swordFish2)) {
      if (other.GetType() == typeof(BoxCollider2D)) {
        didRingEnter = true;
        onRingFactor = 0.7f;
        ScoreControl.score++;
        ring.tag = "OnSwordFish";
      }
    } else {
      // Any other object clears the flag; non-box colliders of the fish change nothing.
      didRingEnter = false;
    }
  }
  public virtual void OnTriggerExit2D(Collider2D other) {
    if ((other.gameObject == swordFish1) || (other.gameObject == swordFish2)) {
      if (other.GetType() == typeof(BoxCollider2D)) {
        didRingExit = true;
        onRingFactor = 0f;
        ScoreControl.score--;
        ring.tag = "OffSwordFish";
      }
    } else {
      didRingExit = false;
    }
  }
  public virtual void Main() {}
}
