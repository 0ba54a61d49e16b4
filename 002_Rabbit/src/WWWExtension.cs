/*
 * Reports whether a response's STATUS header contains the force-maintenance token among its
 * space-separated words; a null request or a missing header gives false.
 */
using System.Linq;

public static class WWWExtension
{
  public static bool IsForceMaintenance(this UnityEngine.WWW self)
  {
    bool ret = false;

    if (self == null)
    {
      return ret;
    }

    if (self.responseHeaders != null && self.responseHeaders.ContainsKey("STATUS"))
    {
      var status = self.responseHeaders["STATUS"];
      string[] statuses = status.Split(' ');
      ret = statuses.Any(e => { return e == APP_DEFINE.STATUS.FORCE_MAINTENANCE; });
    }
    return ret;
  }
}
