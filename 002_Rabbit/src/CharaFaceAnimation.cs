using UnityEngine;
using System;
using System.Collections.Generic;

/// <summary>
/// アドベンチャーのキャラの目パク・口パク.
/// The part images (eye_/mouth_{actor}_{face}_{01..03}.png) come from Cache.preLoadCpkFile, which
/// AdvFileManager fills from the character packages. Part 0 is the resting image (eyes open, mouth
/// closed). The speed and interval of the master face data are taken as milliseconds.
/// </summary>
public class CharaFaceAnimation : MonoBehaviour
{
	public enum PART_TYPE
	{
		EYE,
		MOUTH,
	}

	/// <summary>目か口か（プレハブで設定）</summary>
	public PART_TYPE partType;

	/// <summary>パーツを表示するテクスチャ</summary>
	public UITexture texFaceAnim;

	/// <summary>
	/// 真の間は再生しない（休止画像のまま）
	/// </summary>
	public bool isForceEnd;

	protected List<Texture2D> partList = new List<Texture2D>();
	protected bool isPlaying;
	/// <summary>1パーツの表示時間（秒）</summary>
	protected float partSeconds = 0.1f;
	/// <summary>目パク: 瞬きの間隔（秒）</summary>
	protected float intervalSeconds;
	protected float nowTime;
	protected int nowPart;
	/// <summary>口パク: 1巡するごとに呼ぶ</summary>
	protected Action cycleCallback;

	/// <summary>
	/// パーツ画像を読み込み、休止画像を表示する. 停止状態で始まる.
	/// </summary>
	public void Init(int charaActorId, int faceType, Action callback = null)
	{
		ResetPartList();
		cycleCallback = callback;

		MstCharaFaceData mCharaFace = Cache.mst.GetCharaFace(charaActorId, faceType);
		bool isEye = partType == PART_TYPE.EYE;
		bool isEnabled = isEye ? mCharaFace.eyeFlg : mCharaFace.lipSyncFlg;
		int speed = isEye ? mCharaFace.eyeBlinkSpeed : mCharaFace.lipSyncSpeed;
		if (speed > 0)
		{
			partSeconds = speed / 1000f;
		}
		intervalSeconds = isEye ? mCharaFace.eyeBlinkInterval / 1000f : 0f;

		if (isEnabled)
		{
			string format = isEye ? ADVENTURE_DEFINE.formatEyePart : ADVENTURE_DEFINE.formatMouthPart;
			for (int partsType = 1; partsType <= 3; partsType++)
			{
				string fileName = string.Format(format, charaActorId, faceType, partsType);
				byte[] bytes;
				if (Cache.preLoadCpkFile.TryGetValue(fileName, out bytes))
				{
					partList.Add(UtilFile.ConversionTexture(bytes));
				}
			}
		}
		Stop(0, 0);
	}

	public void Play()
	{
		isPlaying = !isForceEnd && partList.Count > 0;
	}

	/// <summary>
	/// 止めて休止画像に戻す
	/// </summary>
	public void Pause()
	{
		Stop(0, 0);
	}

	public void Stop()
	{
		Stop(0, 0);
	}

	/// <summary>
	/// 止めてパーツ part を表示する. elapsedMilliseconds からその表示時間を数え直す.
	/// </summary>
	public void Stop(int part, int elapsedMilliseconds)
	{
		isPlaying = false;
		nowTime = elapsedMilliseconds / 1000f;
		ShowPart(part);
	}

	/// <summary>
	/// 読み込んだパーツ画像を破棄する
	/// </summary>
	public void ResetPartList()
	{
		foreach (var tex in partList)
		{
			if (tex != null)
			{
				Destroy(tex);
			}
		}
		partList.Clear();
		isPlaying = false;
	}

	protected void ShowPart(int part)
	{
		nowPart = part;
		if (texFaceAnim == null)
		{
			return;
		}
		if (part < 0 || part >= partList.Count)
		{
			texFaceAnim.mainTexture = null;
			return;
		}
		texFaceAnim.mainTexture = partList[part];
	}

	void Update()
	{
		if (!isPlaying)
		{
			return;
		}

		nowTime += Time.deltaTime;
		// Eyes rest on part 0 for the blink interval; every other part shows for partSeconds.
		float wait = (nowPart == 0 && partType == PART_TYPE.EYE) ? intervalSeconds : partSeconds;
		if (nowTime < wait)
		{
			return;
		}
		nowTime = 0f;

		int next = nowPart + 1;
		if (next >= partList.Count)
		{
			next = 0;
			if (cycleCallback != null)
			{
				cycleCallback();
			}
		}
		ShowPart(next);
	}
}
