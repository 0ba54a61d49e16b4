/*
 * Shows one stage group, which has a music entry and a stage per difficulty label, and lets the
 * player pick a difficulty. InitStageGroupDataView fills the name, the per-difficulty stage views
 * and the music view. InitSageSelect also binds selectable stage buttons, routes taps through
 * SelectStageOne and lets funcSelectStage veto a choice. Stages go into arrays at index
 * difficulty_label minus one. The chosen stage is copied into selectStageView, after a short wait
 * while the object is active. Background widgets are tinted by difficulty or by the event state.
 */
using System.Collections.Generic;
using UnityEngine;

public class StageGroupDataView : BaseDataView
{
  public MstStageGroupData mstStageGroupData { get; protected set; }

  public MstStageData selectStageData { get; protected set; }

  public List<MstStageData> unlockedStages { get; protected set; }

  public UILabel stageGroupName;
  public LabelTypingAnimator stageGroupNameTyping;
  public Animator selectStageGroupAnimator;
  public string selectStageGroupAnimatorTriggerName = "StageChanged";
  public string selectStageGroupAnimatorBaseSatateName = "Base Layer.Base";
  public MusicDataView musicDataView;
  public StageDataView[] stageDataViewList;
  public StageDataView selectStageView;
  public Animator selectStageAnimator;
  public string selectStageAnimatorTriggerName = "StageChanged";
  public StageDataView[] stageViewList;

  public ButtonAnimationComponent challengeButton;

  protected System.Func<MstStageData, bool> funcSelectStage;

  public UIWidget[] difficultColorWidgets;

  public ObjectTransitioner objectTransitioner;

  public ActiveCheckComponent accDifficultColor;

  public void SetDifficultColor(int difficulty_label)
  {
    // accDifficultColor receives false here, which is the same call SetGuerrillaColor makes when
    // its flag is off.
    if ((bool)(Object)accDifficultColor)
    {
      accDifficultColor.OnButton(false, null);
    }
    if (this.selectStageAnimator != null)
      this.selectStageAnimator.SetTrigger(this.selectStageAnimatorTriggerName);
    Color selectColor = Color.white;
    // Labels 1 to 4 map to fixed colors, and any other label leaves the widgets white.
    switch (difficulty_label)
    {
      case 1:
        selectColor = APP_DEFINE.COLOR.btnBaseColorYellowGreen;
        break;
      case 2:
        selectColor = APP_DEFINE.COLOR.btnBaseColorGreen;
        break;
      case 3:
        selectColor = APP_DEFINE.COLOR.btnBaseColorBlue;
        break;
      case 4:
        selectColor = APP_DEFINE.COLOR.btnBaseColorPink;
        break;
    }
    this.SetColorBgWidgets(selectColor);
  }

  protected virtual void SetColorBgWidgets(Color setColor)
  {
    foreach (UIWidget bgWidget in this.difficultColorWidgets)
      UtilComponent.SetWidgetColor(bgWidget, setColor);
  }

  public void InitStageGroupDataView(
    MstStageGroupData mstStageGroup,
    List<MstStageData> unlockedStages = null,
    int difficult_label = 1,
    GameObject caller = null,
    bool isGrayscale = false)
  {
    // A null group leaves every view and all stored data unchanged.
    if (mstStageGroup == null)
      return;
    this.mstStageGroupData = mstStageGroup;
    // unlockedStages is only stored here. InitStageDataView passes true for every stage view
    // whatever the list holds.
    this.unlockedStages = unlockedStages;
    UtilComponent.SetLabel(this.stageGroupName, this.mstStageGroupData.name);
    if (this.stageGroupNameTyping != null)
      this.stageGroupNameTyping.SetLabel(this.mstStageGroupData.name, true);
    this.InitStageDataView(this.mstStageGroupData);
    // Chooses the grayscale flag for the music view, using the same cached music entry either way.
    if (isGrayscale)
      this.InitGrayscaleMusicDataView(this.mstStageGroupData);
    else
      this.InitMusicDataView(this.mstStageGroupData);
    if (this.selectStageGroupAnimator == null)
      return;
    this.selectStageGroupAnimator.SetTrigger(this.selectStageGroupAnimatorTriggerName);
  }

  protected virtual void InitStageDataView(MstStageGroupData stageGroupData)
  {
    if (this.stageDataViewList.Length <= 0)
      return;
    // Stages come from the master cache keyed by group id. A label of 3 fills slot 2, and labels
    // outside the array are skipped.
    foreach (KeyValuePair<int, MstStageData> keyValuePair in Cache.mst.stage[stageGroupData.stage_group_id])
    {
      int index = keyValuePair.Value.difficulty_label - 1;
      if (index >= 0 && index < this.stageDataViewList.Length)
        this.stageDataViewList[index].Init(keyValuePair.Value, true, (System.Action<StageDataView>) null, (GameObject) null);
    }
  }

  protected virtual void InitMusicDataView(MstStageGroupData stageGroupData)
  {
    if (this.musicDataView == null)
      return;
    this.musicDataView.Init(Cache.mst.music[stageGroupData.music_id], (GameObject) null, false);
  }

  private void InitGrayscaleMusicDataView(MstStageGroupData stageGroupData)
  {
    if (this.musicDataView == null)
      return;
    this.musicDataView.Init(Cache.mst.music[stageGroupData.music_id], (GameObject) null, true);
  }

  public void InitSageSelect(
    MstStageGroupData mstStageGroup,
    List<MstStageData> unlockedStages,
    System.Func<MstStageData, bool> funcSelectStage = null,
    int difficulty_label = 1,
    GameObject caller = null,
    int ratio = 1)
  {
    // These fields are assigned before the null check, so a null group still replaces the data
    // stored earlier.
    this.mstStageGroupData = mstStageGroup;
    this.unlockedStages = unlockedStages;
    this.funcSelectStage = funcSelectStage;
    StageDataView firstStageView = (StageDataView) null;
    if (this.mstStageGroupData == null)
      return;
    // The initial selection is made inside InitStageViewList, which presses the chosen stage's
    // button.
    this.InitStageViewList(firstStageView, difficulty_label, caller);
    if (firstStageView != null)
    {
      this.SelectStageOne(firstStageView);
      this.selectStageData = firstStageView.mstStageData;
    }
    this.InitStageGroupDataView(mstStageGroup, (List<MstStageData>) null);
  }

  protected virtual void InitStageViewList(
    StageDataView firstStageView,
    int difficulty_label,
    GameObject caller)
  {
    using (IEnumerator<KeyValuePair<int, MstStageData>> enumerator = Cache.mst.stage[this.mstStageGroupData.stage_group_id].GetEnumerator())
    {
      while (enumerator.MoveNext())
      {
        KeyValuePair<int, MstStageData> current = enumerator.Current;
        // A stage counts as unlocked only if the stored list contains its master record. A null
        // list leaves every stage locked.
        bool isUnlocked = this.unlockedStages != null && this.unlockedStages.Contains(current.Value);
        int index = current.Value.difficulty_label - 1;
        if (0 <= index && index < this.stageViewList.Length)
        {
          this.stageViewList[index].Init(current.Value, isUnlocked, new System.Action<StageDataView>(this.SelectStageOne), caller);
          // The first unlocked stage is kept as a fallback, and an unlocked stage with the
          // requested label replaces it. For example, with labels 1 to 3 unlocked and 2 requested,
          // the choice ends on label 2. If the requested label is locked, the first unlocked stage
          // in enumeration order stays chosen.
          if (isUnlocked && (current.Value.difficulty_label == difficulty_label || firstStageView == null))
            firstStageView = this.stageViewList[index];
        }
      }
    }
    // If no stage is unlocked, nothing is preselected.
    if (firstStageView == null)
      return;
    firstStageView.OnPushStageButton();
  }

  protected virtual void SelectStageOne(StageDataView stageView)
  {
    if (stageView == null)
      return;
    // funcSelectStage can refuse a stage. A refusal leaves the previous selection and highlights
    // untouched.
    bool isAccepted = true;
    if (this.funcSelectStage != null)
      isAccepted = this.funcSelectStage(stageView.mstStageData);
    if (!isAccepted)
      return;
    this.selectStageData = stageView.mstStageData;
    // Only the view equal to the chosen one is marked selected, and every view refreshes its look.
    foreach (StageDataView eachStageView in this.stageViewList)
    {
      eachStageView.isSelected = eachStageView == stageView;
      eachStageView.UpdateActiveStatus();
    }
    // The challenge button is activated only if the challenge master data has an entry for the new
    // stage id.
    if ((bool)(Object)this.challengeButton)
      this.challengeButton.OnButtonActivate(Cache.mst.challengeData.ContainsKey(this.selectStageData.stage_id));
    if (!(bool)(Object)this.selectStageView)
      return;
    // While the object is active, the info view updates after 0.2 seconds. When the object is
    // inactive, it updates at once.
    if (this.gameObject.activeInHierarchy)
      this.CallbackWaitForSeconds(new System.Action(this.ChangeStageInfo), 0.2f);
    else
      this.ChangeStageInfo();
  }

  protected void ChangeStageInfo()
  {
    if (this.selectStageAnimator != null)
      this.selectStageAnimator.SetTrigger(this.selectStageAnimatorTriggerName);
    this.selectStageView.Init(this.selectStageData, true, (System.Action<StageDataView>) null, (GameObject) null);
  }

  /// <summary>
  /// Fills the info view with the given stage directly and sets the color from its label. This
  /// bypasses funcSelectStage and leaves selectStageData unchanged. stage must not be null.
  /// </summary>
  public void SetSelectStage(MstStageData stage)
  {
    if (this.selectStageView != null)
      this.selectStageView.Init(stage, true, (System.Action<StageDataView>) null, (GameObject) null);
    this.SetDifficultColor(stage.difficulty_label);
  }

  public void ActivateDataView(bool isActive)
  {
    if (this.musicDataView == null)
      return;
    this.musicDataView.ActivateDataView(isActive);
  }

  public void SetGuerrillaColor(bool isActive)
  {
    if (this.selectStageAnimator != null)
      this.selectStageAnimator.SetTrigger(this.selectStageAnimatorTriggerName);
    // accDifficultColor always receives the flag. The widgets are tinted with the inactive event
    // color only when the flag is false, so an active state keeps the current tint.
    if ((bool)(Object)this.accDifficultColor)
      this.accDifficultColor.OnButton(isActive, null);
    if (isActive)
      return;
    Color setColor = APP_DEFINE.COLOR.colorGuerrillaInactive;
    this.SetColorBgWidgets(setColor);
  }

  public void UpdateHpLabelColor()
  {
    // Forwards the call to every view in stageViewList, as SetCostRatio does.
    for (int index = 0; index < this.stageViewList.Length; ++index)
      this.stageViewList[index].UpdateHpLabelColor();
  }

  public void SetCostRatio(int costRatio)
  {
    for (int index = 0; index < this.stageViewList.Length; ++index)
      this.stageViewList[index].SetCostRatio(costRatio);
  }
}
