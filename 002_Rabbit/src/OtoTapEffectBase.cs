/*
 * Base class for pooled tap hit effects. InitTapEffect builds one component pool per prefab and
 * warms each one by taking out makeCount instances, keeping them active for one frame, then
 * returning them. Subclasses implement HitEffect and call ActivateHitEffect to take an effect from
 * a pool, parent it under parentItems[positionIndex] and start it with the game's current gimic
 * level and attribute. The effect returns itself through PutEffect. ResetItem destroys all pools,
 * and PlayFeverMode toggles isActive, which stops new activations.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public abstract class OtoTapEffectBase : OtoBehavior
{
    public Transform[] parentItems;

	/// <summary>
	/// Same order as the prefab array given to InitTapEffect; null before that call and after
	/// ResetItem.
	/// </summary>
	protected OtoComponentPool<OtoLeveledParticleDeleater>[] _effectPoolList;

    public void InitTapEffect(OtoLeveledParticleDeleater[] EffectPrefabList, int makeCount)
    {
        if(EffectPrefabList != null)
        {
            _effectPoolList = new OtoComponentPool<OtoLeveledParticleDeleater>[EffectPrefabList.Length];
            int index = 0;
            foreach (var item in EffectPrefabList)
            {
                OtoComponentPool<OtoLeveledParticleDeleater> pool = new OtoComponentPool<OtoLeveledParticleDeleater>(item, makeCount);
                // Warm-up runs as a coroutine, but the pool is stored at once, so it can be used
                // before warm-up finishes.
                StartCoroutine(PreMakePool(pool, makeCount));
                _effectPoolList[index] = pool;
                index++;
            }
        }

		ActivateHitEffect (null, 0);
    }

    IEnumerator PreMakePool(OtoComponentPool<OtoLeveledParticleDeleater> pool, int makeCount)
    {
        pool.isForceActiate = false;
        List<OtoLeveledParticleDeleater> getList = new List<OtoLeveledParticleDeleater>();
        for (int i = 0; i < makeCount; i++)
        {
            OtoLeveledParticleDeleater obj = pool.Get();
            // Stops early when the pool yields nothing, so fewer than makeCount instances may be
            // warmed.
            if (obj == null)
            {
                break;
            }
            obj.gameObject.SetActive(true);
            obj.SetActivate(true);
            getList.Add(obj);
        }
        // All warmed instances stay active for one frame before being deactivated and put back.
        yield return null;

        foreach (var item in getList)
        {
            item.SetActivate(false);
            pool.Put(item);
        }
    }

    public abstract void HitEffect(OtoJudge.QUALITY quality, int lineNumber, int param);

    /// <summary>
    /// Convenience overload that forwards with param 0.
    /// </summary>
    public void HitEffect(OtoJudge.QUALITY quality, int lineNumber)
    {
        HitEffect(quality, lineNumber, 0);
    }

    public virtual void HitEffect(OtoJudge.QUALITY quality, int lineNumber, int param, Vector3 position)
    {
        HitEffect(quality, lineNumber, param);
    }

    protected OtoLeveledParticleDeleater ActivateHitEffect(OtoComponentPool<OtoLeveledParticleDeleater> pool, int positionIndex)
	{
		// Returns null without touching any pool when no pool is given or fever mode has disabled
		// effects.
		if(pool == null || !isActive)
		{
			return null;
		}
		OtoLeveledParticleDeleater obj = pool.Get ();
		if(obj == null)
		{
			ActivateDeleater (pool, obj, 0, positionIndex);
            return null;
		}
        if (parentItems.Length <= positionIndex)
        {
            return null;
        }
        OtoTools.SetParent(parentItems[positionIndex], obj.transform, true);
        int level = OtoGameRunner.Instance.Game.GetGimicLevel();
		ActivateDeleater (pool, obj, level, positionIndex);
		return obj; 
	}

    protected virtual void ActivateDeleater(OtoComponentPool<OtoLeveledParticleDeleater> pool, OtoLeveledParticleDeleater deleter, int level, int positionIndex)
    {
        if (deleter == null)
        {
            return;
        }
        deleter.SetActivate(true);
        // PutEffect is handed over as the return callback, so a subclass override decides what
        // happens when the effect ends.
        deleter.Init(pool, PutEffect, positionIndex, true);
        deleter.SetAttribute(OtoGameRunner.Instance.Game.GetNowAttribute());
    }

	protected virtual void PutEffect(OtoComponentPool<OtoLeveledParticleDeleater> pool, OtoLeveledParticleDeleater deleater)
	{
        deleater.SetActivate(false);
        pool.Put(deleater);
	}

    public void ResetItem()
    {
        // Returns at once when no pools exist, so calling it again after a reset does nothing.
        if(_effectPoolList == null) { return; }
        for (int i = 0; i < _effectPoolList.Length; i++)
        {
            _effectPoolList[i].Destruct();
        }
        _effectPoolList = null;
    }

	public abstract void EndEffect (int lineNumber);

	public abstract void UpdateEffect();

    public virtual void PlayFeverMode(bool isPlayMovie)
    {
        // Effects are disabled while a movie plays and enabled again when it stops.
        isActive = !isPlayMovie;
    }
}
