/*
 * Checks its own height every frame and destroys its game object once it drops below a world y of
 * -4.
 */
using UnityEngine;

[System.Serializable]
public class BackgroundFloor : MonoBehaviour {
  public BackgroundFloor ():
    base () {
  }
  public virtual void Start() {}
  public virtual void Update() {
    DestroySelf();
  }
  public virtual void DestroySelf() {
    if (this.transform.position.y < -4) {
      Object.Destroy(this.gameObject);
    }
  }
  public virtual void Main() {}
}
