// Stand-in for the Boo runtime's RuntimeServices, which no registry serves: the one call the
// scripts converted from UnityScript still make.
namespace Boo.Lang.Runtime {
  public static class RuntimeServices {
    public static int UnboxInt32(object o) => (int)o;
  }
}
