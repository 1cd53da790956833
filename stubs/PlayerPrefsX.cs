// Stand-in for the PlayerPrefsX script, which no registry serves: bools and arrays kept in
// PlayerPrefs, written here from its callers. A bool is an int 0 or 1; an array is a string of
// invariant floats, one entry a line.
using System.Globalization;
using System.Linq;
using UnityEngine;

public static class PlayerPrefsX {
  public static bool GetBool(string name, bool defaultValue) => PlayerPrefs.GetInt(name, defaultValue ? 1 : 0) == 1;

  public static void SetBool(string name, bool value) { PlayerPrefs.SetInt(name, value ? 1 : 0); }

  public static Vector3[] GetVector3Array(string key) => GetArray(key).Select(f => new Vector3(f[0], f[1], f[2])).ToArray();

  public static void SetVector3Array(string key, Vector3[] array) { SetArray(key, array.Select(v => new[] { v.x, v.y, v.z })); }

  public static Quaternion[] GetQuaternionArray(string key) => GetArray(key).Select(f => new Quaternion(f[0], f[1], f[2], f[3])).ToArray();

  public static void SetQuaternionArray(string key, Quaternion[] array) { SetArray(key, array.Select(q => new[] { q.x, q.y, q.z, q.w })); }

  static float[][] GetArray(string key) =>
    PlayerPrefs.GetString(key).Split('\n', System.StringSplitOptions.RemoveEmptyEntries)
      .Select(line => line.Split(' ').Select(f => float.Parse(f, CultureInfo.InvariantCulture)).ToArray()).ToArray();

  static void SetArray(string key, System.Collections.Generic.IEnumerable<float[]> entries) {
    PlayerPrefs.SetString(key, string.Concat(entries.Select(e => string.Join(" ", e.Select(f => f.ToString("R", CultureInfo.InvariantCulture))) + "\n")));
  }
}
