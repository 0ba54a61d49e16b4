/*
 * Pools sub audio sources cloned from a prototype. Each taken object is reset from Proto and left
 * inactive, each returned one is stopped before the base pool deactivates it, and disposal goes
 * through Destruct rather than destroying the GameObject.
 */
using UnityEngine;

/// @class OtoAudioSourcePool
/// @brief オーディオソース配布用プールです.
public class OtoAudioSourcePool : OtoComponentPool<OtoAudioSource>
{
	/// @brief コンストラクタ
	public OtoAudioSourcePool(OtoAudioSource proto, int initialCapacity = 2) : base(proto, initialCapacity)
	{
		
	}

	/// @name OtoComponentPool ライフサイクルメソッド
	/// @{

	protected override OtoAudioSource InitializeObject(OtoAudioSource obj)
	{
		// The object comes back inactive with its component disabled and Proto's clip and
		// properties copied, so the caller has to activate it.
		base.InitializeObject(obj);
		obj.transform.parent = Proto.transform.parent;
		obj.gameObject.SetActive(true);
		obj.enabled = false;
		obj.Stop();
		obj.GetComponent<AudioSource>().SetClip(Proto.GetComponent<AudioSource>().clip);
		obj.CopyProperties(Proto);
		obj.gameObject.SetActive(false);
		return obj;
	}

	protected override void OrphanObject(OtoAudioSource obj)
	{
		obj.Stop();
		base.OrphanObject(obj);
	}

	protected override void FinalizeObject(OtoAudioSource obj)
	{
		if (obj)
		{
			obj.Destruct();
		}
	}

	/// @brief 再生終了しているのに，終了判定になっていないオーディオソースを回収する.
	/// @param time 終了判定をおこなう時刻
	public void CollectFinishedAudioSources(double time)
	{
		foreach (var otoAudio in InUseObjects)
		{
			if (otoAudio.IsFinished(time) && otoAudio.HasAudioEventHandlers
				&& otoAudio.IsFinished(time) && otoAudio.HasAudioEventHandlers == false)
			{
				Put(otoAudio);
			}
		}
	}
}
