/*
 * Image display component. Each load records the requested name through StartLoad and fetches a
 * texture from the image loader, a bound CPK or an asset bundle. SetTexture then pushes the
 * texture to whichever of the UITexture, SpriteRenderer and Renderer targets are assigned.
 * Callbacks compare the name they captured with currentFileName and drop their result if a newer
 * load or DestoryTexture has replaced it, so only the latest request is shown. isAccess is true
 * from StartLoad until a texture or a failure arrives; WaitForImageLoading polls this flag to keep
 * objects hidden until every image has finished.
 */
using System.Collections;
using UnityEngine;

/// <summary>
/// 画像の表示部品.
/// リソースの画像(またはCPK内の画像)を読み込み、UITexture・SpriteRenderer・Renderer のいずれかに表示する.
/// 読み込み中に別の画像を指定したら、前の読み込み結果は使わない.
/// </summary>
public class ImageComponent : ContentsBehaviour
{
	/// <summary>
	/// 表示サイズの縦横比の合わせ方.
	/// </summary>
	public enum KEEP_ASPECT
	{
		/// <summary>
		/// 合わせない.
		/// </summary>
		NONE,
		/// <summary>
		/// 幅を保ち、高さを画像の比率にする.
		/// </summary>
		WIDTH,
		/// <summary>
		/// 高さを保ち、幅を画像の比率にする.
		/// </summary>
		HEIGHT,
		/// <summary>
		/// 今の表示サイズに収まるよう、画像の比率で縮める.
		/// </summary>
		BOTH,
	}

	/// <summary>
	/// 表示先(NGUI).
	/// </summary>
	public UITexture texture;

	/// <summary>
	/// 表示先(スプライト).
	/// </summary>
	public SpriteRenderer spRenderer;

	/// <summary>
	/// 表示先(レンダラー).
	/// </summary>
	public Renderer objRenderer;

	/// <summary>
	/// 表示サイズの縦横比の合わせ方.
	/// </summary>
	public KEEP_ASPECT keepAspect = KEEP_ASPECT.NONE;

	/// <summary>
	/// 表示サイズを画像のサイズにするか.
	/// </summary>
	public bool isFitSize = false;

	/// <summary>
	/// 読み込んだテクスチャをメモリにキャッシュするか.
	/// </summary>
	public bool isTexture2DCash = false;

	/// <summary>
	/// 読み込み中か.
	/// </summary>
	public bool isAccess { get; private set; }

	/// <summary>
	/// 表示中のテクスチャ.
	/// </summary>
	private Texture2D currentTexture;

	/// <summary>
	/// 表示中(読み込み中)の画像名.
	/// </summary>
	public string currentFileName { get; private set; }

	/// <summary>
	/// 画像を読み込んで表示する.
	/// </summary>
	/// <param name="fileName">画像名(画像ディレクトリからのパス、CPKの場合はCPK内の名前).</param>
	/// <param name="isCpk">バインド済みのCPKから読み込むか.</param>
	public void LoadImage(string fileName, bool isCpk = false)
	{
		// A null or empty name returns without touching the current image or isAccess.
		if (string.IsNullOrEmpty(fileName))
		{
			return;
		}
		if (!isCpk)
		{
			LoadImageName(fileName);
			return;
		}
		StartLoad(fileName);
		AppMgrs.fileCri.GetBinary(fileName, (byte[] bytes) =>
		{
			// A stale result is ignored; for example, if A is requested and then B before A
			// returns, only B is shown.
			if (currentFileName != fileName) return;
			SetTexture(UtilFile.ConversionTexture(bytes));
		}, () =>
		{
			// The failure callback only clears isAccess and leaves the previous texture in place.
			if (currentFileName != fileName) return;
			isAccess = false;
		});
	}

	/// <summary>
	/// 画像を読み込んで表示する.
	/// </summary>
	/// <param name="fileName">画像名(画像ディレクトリからのパス).</param>
	/// <param name="enableCash">読み込んだテクスチャをメモリにキャッシュするか(isTexture2DCash でも有効).</param>
	public void LoadImageName(string fileName, bool enableCash = false)
	{
		if (string.IsNullOrEmpty(fileName))
		{
			return;
		}
		StartLoad(fileName);
		// Caching is on if either this call asks for it or isTexture2DCash is set.
		ImageAccess access = new ImageAccess(fileName, (ImageAccess _access, Texture2D tex) =>
		{
			if (currentFileName != fileName) return;
			SetTexture(tex);
		}, (Access _access) =>
		{
			if (currentFileName != fileName) return;
			isAccess = false;
		}, enableCash || isTexture2DCash);
		// 画像がなくても画面は止めない.
		access.AccessErrorAction = (Access _access) => { _access.Cancel(); };
		AppMgrs.access.AccessSet(access, APP_DEFINE.ACCESS.LOADER_TYPE.None);
	}

	/// <summary>
	/// アセットバンドルのファイルから画像を読み込んで表示する(開発用).
	/// </summary>
	/// <param name="bundlePath">アセットバンドルのファイルパス.</param>
	/// <param name="assetName">画像名.</param>
	public void LoadImageAssetBundle(string bundlePath, string assetName)
	{
		StartLoad(assetName);
		AssetBundle bundle = AssetBundle.LoadFromFile(bundlePath);
		// A missing bundle or asset gives null, which SetTexture treats as finished without
		// changing the targets.
		SetTexture((bundle == null) ? null : bundle.LoadAsset<Texture2D>(assetName));
		if (bundle != null)
		{
			// Unload(false) releases the bundle but keeps the texture that was loaded from it.
			bundle.Unload(false);
		}
	}

	/// <summary>
	/// 表示中のテクスチャを外す.
	/// </summary>
	public void DestoryTexture()
	{
		// Clearing the name makes any load still in progress discard its result.
		currentFileName = string.Empty;
		isAccess = false;
		currentTexture = null;
		if (texture != null) texture.mainTexture = null;
		if (spRenderer != null) spRenderer.sprite = null;
		if (objRenderer != null) objRenderer.material.mainTexture = null;
	}

	/// <summary>
	/// 今の表示サイズに収まるよう、表示中のテクスチャの比率で縮める.
	/// </summary>
	public void FitImageKeepSize()
	{
		if (texture == null || texture.mainTexture == null) return;
		FitSize(texture.mainTexture.width, texture.mainTexture.height, KEEP_ASPECT.BOTH);
	}

	/// <summary>
	/// 読み込みを始める.
	/// </summary>
	private void StartLoad(string fileName)
	{
		currentFileName = fileName;
		isAccess = true;
	}

	/// <summary>
	/// 表示中のテクスチャ.
	/// </summary>
	public Texture GetTexture()
	{
		// The UITexture's texture takes precedence; currentTexture is returned only when no
		// UITexture is assigned.
		if (texture != null) return texture.mainTexture;
		return currentTexture;
	}

	/// <summary>
	/// テクスチャを表示する.
	/// </summary>
	private void SetTexture(Texture2D tex)
	{
		// isAccess is cleared even for null, so a failed load does not keep WaitForImageLoading
		// waiting.
		currentTexture = tex;
		isAccess = false;
		// A null texture leaves the targets showing whatever they had before.
		if (tex == null)
		{
			return;
		}

		if (texture != null)
		{
			texture.mainTexture = tex;
			// The widget is set to the image size before FitSize applies keepAspect.
			if (isFitSize)
			{
				texture.width = tex.width;
				texture.height = tex.height;
			}
			FitSize(tex.width, tex.height, keepAspect);
		}
		if (spRenderer != null)
		{
			// A new sprite covering the whole texture with a centred pivot is created on each
			// load.
			spRenderer.sprite = Sprite.Create(tex, new Rect(0f, 0f, tex.width, tex.height), new Vector2(0.5f, 0.5f));
		}
		if (objRenderer != null)
		{
			objRenderer.material.mainTexture = tex;
		}
	}

	/// <summary>
	/// UITexture の表示サイズを画像の縦横比に合わせる.
	/// </summary>
	private void FitSize(int width, int height, KEEP_ASPECT aspect)
	{
		// Zero sizes are skipped so that the divisions below never divide by zero.
		if (width <= 0 || height <= 0 || texture.height <= 0) return;
		// rate is width over height; for example, 1.5 for a 300x200 image.
		float rate = (float)width / height;
		switch (aspect)
		{
			case KEEP_ASPECT.WIDTH:
				texture.height = Mathf.RoundToInt(texture.width / rate);
				break;
			case KEEP_ASPECT.HEIGHT:
				texture.width = Mathf.RoundToInt(texture.height * rate);
				break;
			case KEEP_ASPECT.BOTH:
				// For example, a 400x200 widget with rate 1.5 has a ratio of 2, which is greater
				// than 1.5, so its width becomes 300; a 200x200 widget instead gets a height of
				// 133.
				if ((float)texture.width / texture.height > rate)
				{
					texture.width = Mathf.RoundToInt(texture.height * rate);
				}
				else
				{
					texture.height = Mathf.RoundToInt(texture.width / rate);
				}
				break;
		}
	}

	/// <summary>
	/// 全ての画像の読み込みが終わるまで待つ.
	/// 待つ間は hideObjs を非表示にし、終わったら表示する.
	/// </summary>
	public static IEnumerator WaitForImageLoading(ImageComponent[] imageComponents, GameObject[] hideObjs = null)
	{
		SetActiveObjects(hideObjs, false);
		foreach (ImageComponent imageComponent in imageComponents)
		{
			// Components are waited on in order; null or destroyed ones are skipped.
			while (imageComponent != null && imageComponent.isAccess)
			{
				yield return null;
			}
		}
		// hideObjs reappear only after every component has finished.
		SetActiveObjects(hideObjs, true);
	}

	private static void SetActiveObjects(GameObject[] objs, bool active)
	{
		if (objs == null) return;
		foreach (GameObject obj in objs)
		{
			SetActive(obj, active);
		}
	}
}
