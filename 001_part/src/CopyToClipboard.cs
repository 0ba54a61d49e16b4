/*
 * Sends text to the clipboard. The public setter creates a Java object through Unity's Android
 * bridge and calls its copy method, and the public getter returns an empty string. Private helpers
 * call natively linked functions.
 */
using UnityEngine;
using System.Runtime.InteropServices;
using System;

public class CopyToClipboard {
    /// <summary>
    /// "__Internal" binds to functions statically linked into the player binary, as Unity iOS
    /// plugins use.
    /// </summary>
    [DllImport ("__Internal", EntryPoint="iPhoneSetClippBpard_")]
    private static extern void iPhoneSetClippBpard_ (string copyText);
    [DllImport ("__Internal", EntryPoint="iPhoneGetClippBpard_")]
    private static extern string iPhoneGetClippBpard_();

    public static void SetCopyToClipboard(string copyText) {
        AndroidJavaObject androidClipboard = null;
            androidClipboard = new AndroidJavaObject("briratia.sbr.ClipboardCopy");
            androidClipboard.Call("CopyToClipboard", copyText);
    }

    public static string GetClipboard() {
        return String.Empty;
    }

    static void iPhoneSetCopy (string copyText) {
        if(Application.platform != RuntimePlatform.OSXEditor) {
            iPhoneSetClippBpard_ (copyText);
        }
    }
	
	
	static string iPhoneGetClip ()
    {
        // In the macOS editor the native getter is skipped and an empty string is returned
        // instead.
        if(Application.platform != RuntimePlatform.OSXEditor) {
		return iPhoneGetClippBpard_();
	}else {
		return String.Empty;
	}
	}
}
