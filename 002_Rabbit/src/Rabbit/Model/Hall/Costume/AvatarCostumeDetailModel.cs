/*
 * Fills the reactive fields behind an avatar costume detail view from the cached master data,
 * either for an avatar the user owns (with its level and experience) or for one given only by item
 * ID (shown at level 1 with no progress). Each Update sets the name and description, appends the
 * attribute names and the per-level skill entries to the shared collections, fills in level,
 * experience and skill, and then signals reset, rarity and completion. Update only appends to the
 * two collections, so Reset must run before each Update or entries from the previous avatar stay
 * in the lists.
 */
using System.Linq;
using Rabbit.Model.Hall.Common;
using UniRx;

namespace Rabbit.Model.Hall.Costume
{
  /// <summary>
  /// アバター詳細モデル.
  /// </summary>
  public class AvatarCostumeDetailModel : IAvatarCostumeDetailModel
  {
    /// <summary>
    /// パネル切り替え中かどうか.
    /// </summary>
    public bool IsChanging { get; set; }

    /// <summary>
    /// アバター名.
    /// </summary>
    private readonly ReactiveProperty<string> _costumeName = new ReactiveProperty<string>();

    public IReadOnlyReactiveProperty<string> CostumeName { get { return _costumeName; } }

    /// <summary>
    /// アバター説明.
    /// </summary>
    private readonly ReactiveProperty<string> _costumeDescription = new ReactiveProperty<string>();

    public IReadOnlyReactiveProperty<string> CostumeDescription { get { return _costumeDescription; } }

    /// <summary>
    /// アバター属性.
    /// </summary>
    private readonly ReactiveCollection<string> _attributeList = new ReactiveCollection<string>();

    public IReadOnlyReactiveCollection<string> AttributeList { get { return _attributeList; } }


    /// <summary>
    /// アバターLV(現在, 最大).
    /// </summary>
    private readonly ReactiveProperty<Tuple<int, int>> _level = new ReactiveProperty<Tuple<int, int>>();

    public IReadOnlyReactiveProperty<Tuple<int, int>> Level { get { return _level; } }

    /// <summary>
    /// 経験値.
    /// </summary>
    private readonly ReactiveProperty<float> _exp = new ReactiveProperty<float>();

    public IReadOnlyReactiveProperty<float> Exp { get { return _exp; } }

    /// <summary>
    /// 次のレベルまで.
    /// </summary>
    private readonly ReactiveProperty<string> _expToNextLevel = new ReactiveProperty<string>();

    public IReadOnlyReactiveProperty<string> ExpToNextLevel { get { return _expToNextLevel; } }

    /// <summary>
    /// 属性登録が完了.
    /// </summary>
    private readonly Subject<Unit> _completeCreateAttributeSubject = new Subject<Unit>();

    public IObservable<Unit> OnCompleteCreateAttribute { get { return _completeCreateAttributeSubject; } }
    /// <summary>
    /// スキル名.
    /// </summary>
    private readonly ReactiveProperty<string> _skillName = new ReactiveProperty<string>();

    public IReadOnlyReactiveProperty<string> SkillName { get { return _skillName; } }

    /// <summary>
    /// スキル説明.
    /// </summary>
    private readonly ReactiveProperty<string> _skillDescription = new ReactiveProperty<string>();

    public IReadOnlyReactiveProperty<string> SkillDescription { get { return _skillDescription; } }

    /// <summary>
    /// 各アバター性能.
    /// </summary>
    private readonly ReactiveCollection<AvatarSkillLvData> _skillLvs = new ReactiveCollection<AvatarSkillLvData>();

    public IReadOnlyReactiveCollection<AvatarSkillLvData> AvatarSkillLvData { get { return _skillLvs; } }

    /// <summary>
    /// アバターレア情報.
    /// </summary>
    private readonly ReactiveProperty<int> _rare = new ReactiveProperty<int>();

    public IReadOnlyReactiveProperty<int> Rare { get { return _rare; } }

    /// <summary>
    /// レア登録が完了
    /// </summary>
    private readonly Subject<Unit> _completeCreateRareSubject = new Subject<Unit>();

    public IObservable<Unit> OnCompleteCreateRare { get { return _completeCreateRareSubject; } }

    /// <summary>
    /// レア表示をリセット
    /// </summary>
    private readonly Subject<Unit> _resetRareSubject = new Subject<Unit>();

    public IObservable<Unit> OnResetRare { get { return _resetRareSubject; } }

    /// <summary>
    /// 初期化.
    /// </summary>
    public void Reset()
    {
      // Only the two collections are cleared; the single-value properties are simply overwritten
      // by the next Update.
      _attributeList.Clear();
      _skillLvs.Clear();
    }

    /// <summary>
    /// UserAvatarItemInfo情報更新.
    /// </summary>
    public void Update(UserAvatarItemInfoResponse userAvatarItemInfo)
    {
      // Single throws unless exactly one master item has this ID, so a missing or duplicated
      // master row stops the update here.
      var mstAvatarItem = Cache.mst.AvatarItem.Single(e => e.Value.AvatarItemID == userAvatarItemInfo.AvatarItemID).Value;

      // 名前, 説明, MaxLev
      _costumeName.Value = mstAvatarItem.Name;
      _costumeDescription.Value = mstAvatarItem.Description;

      // Each attribute ID is turned into its master name, in the item's own order; an ID with no
      // matching (or a duplicated) master attribute throws.
      mstAvatarItem.AttributeList
                   .Select(e =>
                           Cache.mst.AvatarAttribute.Single(l => l.Value.AttributeID == e).Value.Name)
                   .Foreach(_attributeList.Add);
      // Fired after the whole attribute list has been appended, so listeners can build from the
      // complete collection.
      _completeCreateAttributeSubject.OnNext(Unit.Default);

      // LevelState
      _level.Value = Tuple.Create(userAvatarItemInfo.Lv, mstAvatarItem.MaxLv);

      // Exp
      var isMax = userAvatarItemInfo.Lv.Equals(mstAvatarItem.MaxLv);

      // Stays 1 at max level, which fills the bar completely.
      float percentage = 1f;
      int expOfCurrentLevel, gainedExp, totalExp;
      if (!isMax)
      {
        expOfCurrentLevel = userAvatarItemInfo.ExpFromCurrentLevel;
        // ExpFromCurrentLevel is taken as the total experience at the start of this level, so the
        // difference is the progress within it. Example: Exp 130, ExpFromCurrentLevel 100,
        // ExpToNextLevel 70 gives gained 30, total 100, percentage 0.3.
        gainedExp = userAvatarItemInfo.Exp - expOfCurrentLevel;
        totalExp = gainedExp + userAvatarItemInfo.ExpToNextLevel;
        percentage = (float)gainedExp / (float)totalExp;
      }
      _exp.Value = percentage; // Maxは[1f]

      // 次のレベルまで
      var expString = !isMax
                    ? string.Format(MST_MESSAGE.HALL.AVATAR_ITEM_NEED_EXP, userAvatarItemInfo.ExpToNextLevel)
                    : MST_MESSAGE.HALL.AVATAR_LV_MAX;
      // The string is either the needed-experience message filled with the remaining amount, or
      // the max-level message.
      _expToNextLevel.Value = expString;

      // Skill
      var mstAvatarSkills = Cache.mst.AvatarSkill.Where(e => e.Value.AvatarItemID == userAvatarItemInfo.AvatarItemID).Select(e => e.Value).ToList();
      // Picks the last skill row, in master order, whose AvatarLv has been reached; Last throws if
      // the owned level is below every row's AvatarLv.
      var mstAvatarSkill = mstAvatarSkills.Last(e => e.AvatarLv <= userAvatarItemInfo.Lv);
      _skillName.Value = mstAvatarSkill.Name;
      _skillDescription.Value = mstAvatarSkill.Description;

      // 各アバター性能
      mstAvatarSkills.Foreach(e => { _skillLvs.Add(new AvatarSkillLvData(e.AvatarLv <= userAvatarItemInfo.Lv, e.AvatarLv)); });

      // アバターレア
      _resetRareSubject.OnNext(Unit.Default);
      // Forced notification makes subscribers redraw after the reset signal even when the rarity
      // equals the previous avatar's value.
      _rare.SetValueAndForceNotify(userAvatarItemInfo.Rare);
      _completeCreateRareSubject.OnNext(Unit.Default);
    }

    /// <summary>
    /// MstAvatarItem情報更新.
    /// </summary>
    public void Update(int avatarItemId)
    {
      // Same lookup as the owned-avatar path, without user data, so level, experience and unlock
      // state are fixed display defaults.
      var mstAvatarItem = Cache.mst.AvatarItem.Single(e => e.Value.AvatarItemID == avatarItemId).Value;

      // 名前, 説明, 表示MaxLev
      _costumeName.Value = mstAvatarItem.Name;
      _costumeDescription.Value = mstAvatarItem.Description;

      mstAvatarItem.AttributeList
                   .Select(e =>
                           Cache.mst.AvatarAttribute.Single(l => l.Value.AttributeID == e).Value.Name)
                   .Foreach(_attributeList.Add);
      _completeCreateAttributeSubject.OnNext(Unit.Default);

      // LevelState
      _level.Value = Tuple.Create(1, mstAvatarItem.MaxLv);

      // Exp
      _exp.Value = 0;

      // 次のレベルまで
      var expString = string.Format(MST_MESSAGE.HALL.AVATAR_ITEM_NEED_EXP, "-");
      // The remaining-experience slot is shown as a dash, since there is no user progress.
      _expToNextLevel.Value = expString;

      // Skill
      var mstAvatarSkills = Cache.mst.AvatarSkill.Where(e => e.Value.AvatarItemID == avatarItemId).Select(e => e.Value).ToList();
      // Every row in the list already matches this ID, so this is simply the first skill row;
      // First throws if the item has no skill rows.
      var mstAvatarSkill = mstAvatarSkills.First(e => e.AvatarItemID == avatarItemId);
      _skillName.Value = mstAvatarSkill.Name;
      _skillDescription.Value = mstAvatarSkill.Description;

      // 各アバター性能
      mstAvatarSkills.Foreach(e => { _skillLvs.Add(new AvatarSkillLvData(false, e.AvatarLv)); });

      // アバターレア
      _resetRareSubject.OnNext(Unit.Default);
      // Rarity comes from the master item instead of user data, with the same reset, force-notify
      // and complete order as the owned path.
      _rare.SetValueAndForceNotify(mstAvatarItem.Rare);
      _completeCreateRareSubject.OnNext(Unit.Default);
    }
  }
}
