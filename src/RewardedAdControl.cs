/*
 * Offers a rewarded video for an extra save and reports the outcome through
 * DisplayBoxController.displayString.
 */
using UnityEngine;
using UnityEngine.Advertisements;

[System.Serializable]
public class RewardedAdControl : MonoBehaviour {
  private GameObject displayBox;
  public RewardedAdControl ():
    base () {
  }
  public virtual void Start() {}
  public virtual void Update() {}
  public virtual void ShowRewardedAd() {
    // Runs only with no saves left or once the prompt has moved past "First"; if the rewardedVideo
    // placement is not ready, it shows the failure message instead.
    if (SaveNumber.saveNumber == 0 || DisplayBoxController.displayString != "First") {
      if (Advertisement.IsReady("rewardedVideo")) {
        ShowOptions options;
        options = new ShowOptions();
        options.resultCallback = new System.Action<UnityEngine.Advertisements.ShowResult>(this.HandleShowResult);
        Advertisement.Show("rewardedVideo", options);
      } else {
        if (!Advertisement.IsReady("rewardedVideo")) {
          DisplayBoxController.displayString = "Failed";
          displayBox = GameObject.Find("Display Box");
          displayBox.SetActive(true);
        }
      }
    }
  }
  /// <summary>
  /// Called by Unity Ads when the video ends: a finished view adds one save and offers another,
  /// while a skip or failure only changes the message.
  /// </summary>
  public virtual void HandleShowResult(UnityEngine.Advertisements.ShowResult result) {
    if (result == ShowResult.Finished) {
      SaveNumber.saveNumber++;
      DisplayBoxController.displayString = "Rewatch";
    } else {
      if (result == ShowResult.Skipped) {
        DisplayBoxController.displayString = "Skipped";
      } else {
        if (result == ShowResult.Failed) {
          DisplayBoxController.displayString = "Failed";
        }
      }
    }
  }
  public virtual void Main() {}
}
