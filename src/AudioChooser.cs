/*
 * A MonoBehaviour whose Start, Update and Main methods are all empty.
 */
using UnityEngine;

[System.Serializable]
public class AudioChooser : MonoBehaviour {
  public AudioChooser ():
    base () {
  }
  public virtual void Start() {}
  public virtual void Update() {}
  public virtual void Main() {}
}
