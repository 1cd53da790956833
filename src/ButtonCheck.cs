/*
 * Tracks touch input for other scripts: the touch count, the object hit by a touch that began this
 * frame, and how long a finger has been held still. Update refreshes these in order, and
 * BubbleControl reads the fields and calls CheckObjectPressed again later in the frame.
 */
using UnityEngine;

[System.Serializable]
public class ButtonCheck : MonoBehaviour {
  [System.NonSerialized]
  public Touch touch;
  [System.NonSerialized]
  public int numberOfTouches;
  [System.NonSerialized]
  public float touchLength;
  [System.NonSerialized]
  public GameObject touchedObject;
  private float timeHeld;
  public ButtonCheck ():
    base () {
  }
  public virtual void Start() {}
  public virtual void Update() {
    numberOfTouches = Input.touchCount;
    CheckObjectPressed();
    CheckTouchLength();
  }
  /// <summary>
  /// Returns the last object hit by a touch that began this frame, or null if none hit anything.
  /// </summary>
  public virtual GameObject CheckObjectPressed() {
    Vector3 touchHitPointVector3;
    Vector2 touchHitPointVector2;
    RaycastHit2D hit;
    // Cleared first so that a frame with no new touch hitting a collider returns null.
    touchedObject = null;
    int cnt;
    for (cnt = 0; cnt < numberOfTouches; cnt++) {
      touch = Input.GetTouch(cnt);
      if (this.AFingerStartedTouching(cnt)) {
        touchHitPointVector3 = Camera.main.ScreenToWorldPoint(touch.position);
        touchHitPointVector2 = new Vector2(touchHitPointVector3.x, touchHitPointVector3.y);
        hit = Physics2D.Raycast(touchHitPointVector2, Camera.main.transform.forward);
        if (hit.collider != null) {
          touchedObject = hit.transform.gameObject;
        }
      }
    }
    return touchedObject;
  }
  public virtual void CheckTouchLength() {
    int cnt;
    for (cnt = 0; cnt < numberOfTouches; cnt++) {
      if (this.TouchingFingerStationary(cnt)) {
        // Grows 20 per second for each stationary touch, with touchLength capped at 2; at 60 fps
        // that is about 0.33 a frame, reaching 2 after six frames.
        timeHeld += 20 * Time.deltaTime;
        if (timeHeld < 2) {
          touchLength = timeHeld;
        } else {
          touchLength = 2f;
        }
      }
      if (this.AFingerStartedTouching(cnt)) {
        // A new touch restarts the count, but touchLength keeps its old value until a finger is
        // held still again.
        timeHeld = 0f;
      }
    }
  }
  public virtual bool AFingerStartedTouching(object i) {
    return ((Input.touchCount > 0) && (Input.GetTouch(Boo.Lang.Runtime.RuntimeServices.UnboxInt32(i)).phase == TouchPhase.Began));
  }
  public virtual bool TouchingFingerStationary(object i) {
    return ((Input.touchCount > 0) && (Input.GetTouch(Boo.Lang.Runtime.RuntimeServices.UnboxInt32(i)).phase == TouchPhase.Stationary));
  }
  public virtual void Main() {}
}
