/*
 * Disables 2D collisions between the layers of the objects named "Left Button" and "Ring", which
 * affects every object on those layers.
 */
using UnityEngine;

[System.Serializable]
public class IgnoreCollisions : MonoBehaviour {
  private GameObject button;
  private GameObject ring;
  public IgnoreCollisions ():
    base () {
  }
  public virtual void Start() {
    button = GameObject.Find("Left Button");
    ring = GameObject.Find("Ring");
    Physics2D.IgnoreLayerCollision(ring.layer, button.layer, true);
  }
  public virtual void Update() {}
  public virtual void Main() {}
}
