/*
 * Pause dialog for a stage. SetData fills every label from the message tables, shows the current
 * music's name and its team's name, loads the three volume sliders from the cached options, and
 * hides the debug button. The slider handlers write straight back to the same cached option
 * fields. The skill button opens the skill description dialog, and the Android back button acts as
 * cancel.
 */
using UnityEngine;

public class OtoPauseMenu : BaseDialogController
{
	/// <summary>
	/// Resource path of the dialog prefab, reported to the base dialog class.
	/// </summary>
	public override string Path { get { return "OtoItems/Dialog/DialogPause"; } }

	public UILabel musicName;
	public UILabel artistName;
	public GameObject debugButton;

	public UISlider			musicVolumeSlider;
	public UISlider			tapVolumeSlider;
	public UISlider			skillSeVolumeSlider;

	public UILabel lblAttention;
	public UILabel lblAttentionMessage;
	public UILabel lblDone;

	public UILabel lblSkill;
	public UILabel lblMusicVolume;
	public UILabel lblTapVolume;
	public UILabel lblSkillVolume;

	public UILabel lblGiveUp;
	public UILabel lblRestart;
	public UILabel lblTuningContinue;
	public UILabel lblClose;

	public GameObject					debugMenuPrefab;
	GameObject							debugMenu;

		
	public override DialogController SetData(params object[] args)
	{
		MstStageData stage = GetArgs<MstStageData>(0, args);

		UtilComponent.SetLabel(lblAttention, MST_MESSAGE.OtoGame.ATTENTION);
		UtilComponent.SetLabel(lblAttentionMessage, MST_MESSAGE.OtoGame.GIVE_UP_MESSAGE);
		UtilComponent.SetLabel(lblDone, MESSAGE_DEFINE.BUTTON.DONE);

		UtilComponent.SetLabel(lblSkill, MST_MESSAGE.OtoGame.SKILL);
		UtilComponent.SetLabel(lblMusicVolume, MST_MESSAGE.OPTION.MUSIC_VOLUME);
		UtilComponent.SetLabel(lblTapVolume, MST_MESSAGE.OPTION.TAP_VOLUME);
		UtilComponent.SetLabel(lblSkillVolume, MST_MESSAGE.OPTION.SKILL_VOLUME);
		UtilComponent.SetLabel(lblGiveUp, MST_MESSAGE.OtoGame.GIVE_UP);
		UtilComponent.SetLabel(lblRestart, MST_MESSAGE.OtoGame.RESTART);
		UtilComponent.SetLabel(lblTuningContinue, MST_MESSAGE.OtoGame.TUNING_CONTINUE);
		UtilComponent.SetLabel(lblClose, MESSAGE_DEFINE.BUTTON.CLOSE);

		// The stage argument only gates the name labels; the names themselves come from
		// MusicInterface's current music data.
		if(stage != null)
		{
			MstMusicData mstMusicData = MusicInterface.Instance.mstMusicData;
			UtilComponent.SetLabel(musicName, mstMusicData.name);
			// When the team id is missing from the cache, the artist label keeps its existing
			// text.
			if(Cache.mst.team.ContainsKey(mstMusicData.team_id))
			{
				UtilComponent.SetLabel(artistName, Cache.mst.team[mstMusicData.team_id].name);
			}
		}
		{
			// Each slider is optional; a missing one is skipped.
			if(tapVolumeSlider)
				tapVolumeSlider.value = Cache.kvsOption.tapVolume;
		}
		{
			if(skillSeVolumeSlider)
				skillSeVolumeSlider.value = Cache.kvsOption.skillSeVolume;
		}
		{
			if(musicVolumeSlider)
				musicVolumeSlider.value = Cache.kvsOption.musicVolume;
		}
		UtilComponent.SetActive(debugButton, false);

		return this;
	}

	public void OnPushSkill()
	{
		DialogManager.Show<OtoSkillDescriptionDialog>(false);
	}

	/// <summary>
	/// Each handler stores its value in the cached options as soon as the slider reports a change.
	/// </summary>
	public void ChangeMusicVolume(float volume)
	{
		Cache.kvsOption.musicVolume = volume;
	}

	public void ChangeSeVolume(float volume)
	{
		Cache.kvsOption.tapVolume = volume;
	}
	
	public void ChangeSkillSeVolume(float volume)
	{
		Cache.kvsOption.skillSeVolume = volume;
	}
	

	public void OnPushDebug()
	{
	}

	#region IAndroidBackButtonAction implements

	public override void OnAndroidBackButton()
	{
		OnCancelButton();
	}

	#endregion
}
