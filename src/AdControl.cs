/*
 * Shows a default Unity Ads advertisement once when the object starts, but only if an ad is ready
 * at that moment.
 */
using UnityEngine;
using UnityEngine.Advertisements;

[System.Serializable]
public class AdControl : MonoBehaviour {
  public AdControl ():
    base () {
  }
  public virtual void Start() {
    ShowAd();
  }
  public virtual void Update() {}
  public virtual void ShowAd() {
    if (Advertisement.IsReady()) {
      Advertisement.Show();
    }
  }
  public virtual void Main() {}
}
