/*
 * Pushes a ring upward when a touch begins on an object tagged "Button", and adds a small random
 * spin from the water flow every frame. It reads touch state from the ButtonCheck on the
 * "GameController" object and onRingFactor from the MiddleDetector in its children, all found once
 * in Start. The push weakens while the ring sits on a sword fish and grows as the pressed button
 * nears the ring.
 */
using UnityEngine;

[System.Serializable]
public class BubbleControl : MonoBehaviour {
  private GameObject controller;
  private ButtonCheck buttonCheck;
  private Rigidbody2D rigidBody2D;
  private GameObject water;
  private BuoyancyEffector2D waterBuoyancy;
  private Transform ringTransform;
  private float onRingFactor;
  private MiddleDetector middleDetectorScript;
  private AudioSource audioSource;
  public float bubbleForce;
  public BubbleControl ():
    base () {
  }
  public virtual void Start() {
    GetNecessaryComponents();
  }
  /// <summary>
  /// LateUpdate runs after every Update, so ButtonCheck has already refreshed the touch count and
  /// touchLength for this frame.
  /// </summary>
  public virtual void LateUpdate() {
    onRingFactor = middleDetectorScript.onRingFactor;
    AddBubbleForces();
    AddSpinFromWaterFlow();
  }
  public virtual void GetNecessaryComponents() {
    controller = GameObject.FindGameObjectWithTag("GameController");
    buttonCheck = (ButtonCheck)(controller.GetComponent(typeof(ButtonCheck)));
    rigidBody2D = (Rigidbody2D)(this.GetComponent(typeof(Rigidbody2D)));
    ringTransform = (Transform)(this.GetComponent(typeof(Transform)));
    water = GameObject.FindGameObjectWithTag("Water");
    waterBuoyancy = (BuoyancyEffector2D)(water.GetComponent(typeof(BuoyancyEffector2D)));
    middleDetectorScript = (MiddleDetector)(this.GetComponentInChildren(typeof(MiddleDetector)));
    audioSource = (AudioSource)(this.GetComponent(typeof(AudioSource)));
  }
  public virtual void AddSpinFromWaterFlow() {
    float spin;
    float random;
    random = UnityEngine.Random.Range(-0.5f, 0.5f);
    // Example: flowMagnitude 2 and random 0.5 give -2.5 / 500 = -0.005 torque; the random term
    // shifts it by at most 0.001.
    spin = (-(waterBuoyancy.flowMagnitude + random)) / 500;
    rigidBody2D.AddTorque(spin, ForceMode2D.Force);
  }
  public virtual void AddBubbleForces() {
    int touches;
    touches = buttonCheck.numberOfTouches;
    int cnt;
    for (cnt = 0; cnt < touches; cnt++) {
      if (this.ShouldAddForce(cnt)) {
        Debug.Log(this.name + onRingFactor);
        // Example: bubbleForce 10, touchLength 2, ring on a fish (0.7) and button 1 unit away give
        // 10 × 1.3 × 1 = 13 upward. touchLength still holds the last still-held value here.
        rigidBody2D.AddForce((Vector2.up * bubbleForce) * (buttonCheck.touchLength - onRingFactor) * this.RingRelativeDistance());
        int soundSelect;
        soundSelect = UnityEngine.Random.Range(0, 4);
        bool playSound;
        playSound = PlayerPrefsX.GetBool("Sound", true);
        if (playSound) {
          audioSource.Play();
        }
        Debug.Log(this.RingRelativeDistance());
      }
    }
  }
  public virtual float RingRelativeDistance() {
    float invDistance;
    // A distance of 2 gives 0.5; 0.25 gives 4 and a zero distance gives infinity, both capped to
    // 2.
    invDistance = 1 / (this.LocationOfForce() - this.LocationOfRing()).magnitude;
    if (invDistance > 2) {
      invDistance = 2;
    }
    return invDistance;
  }
  public virtual bool ShouldAddForce(object i) {
    GameObject go;
    go = buttonCheck.CheckObjectPressed();
    // CheckObjectPressed also refills buttonCheck.touchedObject for LocationOfForce; it returns
    // the last hit among all touches that began this frame, not necessarily touch i.
    return (Input.touchCount > 0) && (Input.GetTouch(Boo.Lang.Runtime.RuntimeServices.UnboxInt32(i)).phase == TouchPhase.Began) && (go != null) && (go.tag == "Button");
  }
  public virtual Vector2 LocationOfForce() {
    Vector2 locationOfForce;
    Transform temp;
    temp = buttonCheck.touchedObject.transform;
    locationOfForce = new Vector2(temp.position.x, temp.position.y);
    return locationOfForce;
  }
  public virtual Vector2 LocationOfRing() {
    Vector2 locationOfRing;
    locationOfRing = new Vector2(ringTransform.position.x, ringTransform.position.y);
    return locationOfRing;
  }
  public virtual void Main() {}
}
