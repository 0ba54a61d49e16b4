/*
 * Routes stage events to one selected difficulty gimmick, an audience gimmick, floor particles,
 * lasers, and alpha and colour items. InitGimic keeps the gimmick picked by track number and
 * destroys the rest. UpdateApearance compares against the last level and flags it stored, so
 * per-level and fever work runs only on change, while per-frame appearance updates run every call.
 * PerformBeat forwards each beat to all parts.
 */
using UnityEngine;

public class OtoTensionGimic : OtoBehavior
{
	public bool setDebug;
	public int gimicLevel;

	/// <summary>
	/// The last applied level. Awake sets it to int.MinValue so the first UpdateApearance counts as
	/// a level change.
	/// </summary>
	int prevLevel;

	public OtoTensionGimicBase[] gimicDifficultList;
	OtoTensionGimicBase useGimicDifficult;

	public OtoManualParticleFloorLight gimicFloorParticle;
	public OtoTensionGimicBase gimicAudienceInFever;
	public Animator feverAnimator;

    int difficultNum;
    float floorIntervalBase = 1;

	public OtoLaserBeam[] laserBeams;

	/// <summary>
	/// The flags from the previous UpdateApearance, used to detect fever and movie transitions.
	/// </summary>
	bool wasMaxTension = false;
    bool wasPlayedMovie = false;

	public OtoAlphaTo[] changeAlphaList;
	public OtoColorAttributeItems changeColorItems;

    public Material mainMaterial;

    protected override void Awake ()
	{
		base.Awake ();

		prevLevel = int.MinValue;
        // This runs before InitGimic, so no difficulty gimmick is selected yet. Passing movie=true
        // differs from the default false, so it sets isFever and deactivates the floor particles
        // until a later call passes false.
        UpdateApearance (0, false, true);
		wasMaxTension = false;
	}

	public void UpdateTensionGimic ()
	{
		if (setDebug) 
		{
            // Debug path: applies the inspector level with fever off and movie on, and lets Fire1
            // trigger a beat.
            UpdateApearance(gimicLevel, false, true);

            if (Input.GetButtonDown("Fire1"))
            {
                PerformBeat();
            }
		}
	}
	   
    public void InitGimic (OtoStageConf conf)
	{
		// Converts the 1-based TrackNumber to an index and clamps it to the last entry; for
		// example, 7 with 4 entries gives 3. TrackNumber 0 gives -1, so every entry is destroyed
		// and none is selected.
		difficultNum = conf.TrackNumber - 1;

        if (mainMaterial != null)
        {
            Shader shader = Shader.Find("Particles/Additive");
            mainMaterial.shader = shader;
        }

        if (difficultNum >= gimicDifficultList.Length)
		{
			difficultNum = gimicDifficultList.Length - 1;
		}

		for (int i = 0; i < gimicDifficultList.Length; i++)
		{
            // Null entries are neither selected nor destroyed.
            if (gimicDifficultList[i] == null) continue;

			if (i == difficultNum)
            {
				gimicDifficultList[i].gameObject.SetActive(true);
				useGimicDifficult = gimicDifficultList[i];
				if (useGimicDifficult != null)
                {
                    // The chosen gimmick starts hidden, and ApearItems1 and ApearItems2 reveal it
                    // later.
                    useGimicDifficult.HideItem();

                    // In lowest-spec mode, a stage-level gimmick has four sub-objects turned off.
                    if (Cache.kvsOption.isLowestSpeckMode && useGimicDifficult is OtoTensionGimicStageLv)
                    {
                        OtoTensionGimicStageLv lv = useGimicDifficult as OtoTensionGimicStageLv;
                        SetActive(lv.backGroundColors, false);
                        SetActive(lv.feverItemAlpha, false);
                        SetActive(lv.stageCircle, false);
                        SetActive(lv.gimicStageEdge, false);
                    }
                }
            }
			else 
			{
				// Only the selected difficulty object survives.
				GameObject.Destroy(gimicDifficultList[i].gameObject);
			}
		}
	}

	/// <summary>
	/// ApearItems0, 1 and 2 form a staged reveal, and this first stage only drives the fever
	/// animator.
	/// </summary>
	public void ApearItems0 ()
	{
		if (feverAnimator != null)
        {
            feverAnimator.SetBool("isStart", true);
            feverAnimator.SetBool("isMovie", OtoGameRunner.Instance.Game.Conf.isPlayMovie);
        }
	}
    
	public void ApearItems1 ()
	{
		if (gimicFloorParticle != null)
        {
            gimicFloorParticle.InitParticleChips();
        }
        if (useGimicDifficult != null)
        {
            useGimicDifficult.ApearItem1();
        }
    }
	
	public void ApearItems2 ()
    {
        if (useGimicDifficult != null)
        {
            useGimicDifficult.ApearItem2();
        }
	}
	
	public void InitSpeed (float intervalTime)
	{
		if (gimicAudienceInFever != null)
		{
			gimicAudienceInFever.InitSpeed(intervalTime);
		}
		if (useGimicDifficult != null)
		{
			useGimicDifficult.InitSpeed(intervalTime);
		}
	}

    public void UpdateApearance (int _gimicLevel, bool isMaxTension, bool isPlayingMovie)
	{
		this.gimicLevel = _gimicLevel;

		// Fever animations fire only on a transition of either flag.
		if (isMaxTension != wasMaxTension || isPlayingMovie != wasPlayedMovie) 
		{
			if (gimicAudienceInFever != null) 
			{
				gimicAudienceInFever.PlayFeverAnim(isMaxTension, isPlayingMovie);
			}
			if (useGimicDifficult != null) 
			{
				useGimicDifficult.PlayFeverAnim(isMaxTension, isPlayingMovie);
			}
			if (feverAnimator != null) 
			{
                // isFever follows the movie flag, not max tension.
                feverAnimator.SetBool("isFever", isPlayingMovie);
			}
		}

		if (gimicFloorParticle != null)
		{
			if (gimicLevel != prevLevel) 
			{
				gimicFloorParticle.ChangeEmitRate(gimicLevel);
			}

			// Floor particles are hidden while a movie plays.
			if (isPlayingMovie != wasPlayedMovie) 
			{
				gimicFloorParticle.gameObject.SetActive(!isPlayingMovie);
			}
		}

		if (gimicLevel != prevLevel) 
		{
			if (gimicAudienceInFever != null) 
			{
				gimicAudienceInFever.ChangeGimicLevel(gimicLevel, prevLevel);
			}
			if (useGimicDifficult != null) 
			{
				useGimicDifficult.ChangeGimicLevel(gimicLevel, prevLevel);
			}

			// Level 0 gives 0.5, level 2 gives 0.75, and level 4 gives 1.0.
			var change_alpha = 0.5f + _gimicLevel * 0.125f;
			foreach (var v in changeAlphaList) 
			{
				if (v != null) 
				{
					if (v.gameObject.activeInHierarchy)
					{
						v.SetAlphaTo(change_alpha);				
					}		
				}	
			}

			// This is updated only after every receiver has seen the old value as the previous
			// level.
			prevLevel = gimicLevel;
		}

		// The audience gimmick gets per-frame updates only at max tension, while the difficulty
		// gimmick gets them on every call.
		if (isMaxTension) {
			if (gimicAudienceInFever != null) 
			{
				gimicAudienceInFever.UpdateApearance(gimicLevel);
			}
		}
		if (useGimicDifficult != null) {
			useGimicDifficult.UpdateApearance(gimicLevel);
		}

		wasMaxTension = isMaxTension;
		wasPlayedMovie = isPlayingMovie;
	}

	/// <summary>
	/// Stops every laser that is active in the hierarchy.
	/// </summary>
	public void EndGame ()
    {
        foreach (var v in laserBeams) 
		{
			if (v != null)
            {
                if (v.gameObject.activeInHierarchy) {
					v.EndBeat();
				}
			}
		}
	}

	public void PerformBeat ()
    {
        // Reads the beat interval and its inverse from the stage UI.
        float intervalTime = OtoStage.Instance.UI.intervalBeat;
        PerformBeat(intervalTime, OtoStage.Instance.UI.invIntervalBeat);
    }

    public void PerformBeat (float intervalTime, float invInterval)
    {
		// Uses the max-tension flag recorded by the last UpdateApearance.
		if (wasMaxTension) {
			if (gimicAudienceInFever != null) 
			{
				gimicAudienceInFever.PerformBeat (intervalTime, invInterval);
			}
		}

		if (gimicFloorParticle != null)
		{
			// For a 0.5 s beat, the progress time is 0.5 s and the emit window is 0.25 s.
			gimicFloorParticle.ChangeProgressTime(floorIntervalBase * intervalTime);
			gimicFloorParticle.EmitTime(intervalTime * 0.5f);
		}
        
		if (useGimicDifficult != null) 
		{
			useGimicDifficult.PerformBeat (intervalTime, invInterval);
		}

		foreach (var v in laserBeams) 
		{
			if (v != null) 
			{
				if (v.gameObject.activeInHierarchy) 
				{
					v.PerformBeat (intervalTime);
				}
			}
		}
	}

	/// <summary>
	/// Forwards the attribute to the floor particles, the gimmick and the colour items, skipping
	/// any that are null.
	/// </summary>
	public void ChangeAttribute (OtoAttribute.ATTRIB attribute)
	{
		if (gimicFloorParticle != null)
		{
			gimicFloorParticle.ChangeAttribute(attribute);
		}
		if (useGimicDifficult != null)
		{
			useGimicDifficult.ChangeAttribute(attribute);
		}
		if (changeColorItems != null) 
		{
			changeColorItems.ChangeAttribute(attribute);
		}
	}
	
	public void HitPerfect ()
    {
		if (useGimicDifficult != null)
		{
			useGimicDifficult.HitPerfect();
		}
	}
	
	public void PerformeVoltageSkill (OtoAttribute.ATTRIB attribute) 
	{
		if (useGimicDifficult != null)
		{
			useGimicDifficult.PerformeVoltageSkill(attribute);
		}
	}
	public void ResetVoltageSkill (OtoAttribute.ATTRIB attribute) 
	{
		if (useGimicDifficult != null)
		{
			useGimicDifficult.ResetVoltageSkill(attribute);
		}
	}


}
