/*
 * On start, gives this object's material a random colour of any hue and saturation, with
 * brightness between 0.5 and 1.
 */
using UnityEngine;

[System.Serializable]
public class ColourChooser : MonoBehaviour {
  private Renderer rend;
  public ColourChooser ():
    base () {
  }
  public virtual void Start() {
    rend = (Renderer)(this.GetComponent(typeof(Renderer)));
    rend.material.color = UnityEngine.Random.ColorHSV(0f, 1f, 0f, 1f, 0.5f, 1f);
  }
  public virtual void Update() {}
  public virtual void Main() {}
}
