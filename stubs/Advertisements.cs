// Stand-in for Unity Ads (UnityEngine.Advertisements), which no registry serves. There is no ad
// network here: nothing is ready until the start loads one video with the result its viewer
// reaches; Show uses it up and hands that result on.
using System;

namespace UnityEngine.Advertisements {
  public enum ShowResult { Failed, Skipped, Finished }

  public class ShowOptions {
    public Action<ShowResult> resultCallback;
  }

  public static class Advertisement {
    internal static ShowResult? loaded;

    public static void Load(ShowResult result) { loaded = result; }

    public static bool IsReady(string placementId = null) => loaded != null;

    public static void Show(string placementId = null, ShowOptions options = null) {
      if (loaded == null) return;
      ShowResult result = loaded.Value;
      loaded = null;
      Console.WriteLine("A video was shown: " + result);
      options?.resultCallback?.Invoke(result);
    }
  }
}
