/*
 * Holds one shared instance that tracks the current UI font and whether it can be used. The
 * LoadStreamingAsset coroutine fetches an asset bundle from a path through WWW and caches the
 * bundle per path. It then loads a named GameObject from the bundle and hands its UIFont, or null,
 * to the callback.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class FontManager
{
	public static FontManager instance = new FontManager();

	private bool fontPreparing;

	private Dictionary<string, AssetBundle> buildInFontDictionary = new Dictionary<string, AssetBundle>();

	private FontManager()
	{
		isAbleUseFont = false;
		viewFont = null;
	}

	public UIFont viewFont
	{
		get;
		private set;
	}

	public bool isAbleUseFont
	{
		get;
		private set;
	}

	public bool isBuiltInFont
	{
		get;
		private set;
	}

	public static string GetLocateLanguage()
	{
		// Returns null, so the loaded font object's name only gains a trailing ":".
		return null;
	}

	private void SetViewFont(UIFont fontData, bool _isBuiltInFont)
	{
		viewFont = fontData;
		fontPreparing = false;
		// The font counts as usable only when a non-null font was set.
		isAbleUseFont = viewFont != null;
		isBuiltInFont = _isBuiltInFont;
	}

	public void ReadyForLanguageFont()
	{
		isAbleUseFont = false;
	}

	public void PrepareLanguageFont()
	{
	}

	private IEnumerator LoadStreamingAsset(string streamingFilePath, string fontGameObjectName, System.Action<UIFont> finishedFunc)
	{
		UIFont result = null;
		AssetBundle bundle = null;
		// A cached bundle skips the download. A failed download is not cached, so a later call for
		// the same path tries again.
		if (!buildInFontDictionary.TryGetValue(streamingFilePath, out bundle))
		{
			WWW www;
			using (www = new WWW(streamingFilePath))
			{
				while (!www.isDone)
				{
					yield return null;
				}
				if (www.error != null)
				{
					AppDebug.LogError("FontManager::www.error::" + www.error);
				}
				else
				{
					AssetBundleCreateRequest bundleRequest = AssetBundle.LoadFromMemoryAsync(www.bytes);
					while (!bundleRequest.isDone)
					{
						yield return null;
					}
					bundle = bundleRequest.assetBundle;
					buildInFontDictionary.Add(streamingFilePath, bundle);
				}
			}
		}
		// The bool cast uses Unity's object check, so a missing bundle yields a null result
		// instead of throwing.
		if ((bool)bundle && bundle.Contains(fontGameObjectName))
		{
			GameObject fontObject = bundle.LoadAsset<GameObject>(fontGameObjectName);
			fontObject.name = fontObject.name + ":" + GetLocateLanguage();
			result = fontObject.GetComponent<UIFont>();
		}
		// The callback runs in every case, with null when the bundle or the named object is
		// missing.
		finishedFunc?.Invoke(result);
	}
}
