/*
 * Android clipboard helper: copying creates an instance of a named Java class and calls its
 * CopyToClipboard method, and reading always returns an empty string.
 */
using UnityEngine;

namespace Syrobex {
  public class CopyToClipboard
  {
    public static void SetCopyToClipboard(string copyText){

      AndroidJavaObject javaObject = null;
      javaObject = new AndroidJavaObject ("briratia.sbr.ClipboardCopy");
      javaObject.Call ("CopyToClipboard", copyText);
    }

    public static string GetClipboard(){

      return string.Empty;
    }

  }
}
