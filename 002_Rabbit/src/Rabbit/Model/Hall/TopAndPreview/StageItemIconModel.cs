/*
 * Wraps one stage item type as an icon that owns several StageItemModel instances and places them
 * on StageModel. Count drops by one when StageModel gains an item with this AvatarItemID and rises
 * by one when one is removed. Drags go through StartMoveAvatar, MoveAvatar and EndMoveAvatar,
 * which share the _target field. UpdateData and Reset move the instances between server data and
 * the stage.
 */
using System.Collections.Generic;
using System.Linq;
using UniRx;
using UnityEngine;

namespace Rabbit.Model.Hall.TopAndPreview
{
    public class StageItemIconModel : BaseAvatarIconModel
    {
        public StageItemIconModel(UserHallTopIndexResponse.UserAvatarItemInfo userAvatarItemInfoResponse,
            MstAvatarItem mstAvatarItem, List<AttributeData> attributeDataList, int count, AvatarDetailModel avatarDetailModel, StageModel stageModel, List<StageItemModel> stageItemModels) : base(userAvatarItemInfoResponse, mstAvatarItem)
        {
            _count = new IntReactiveProperty(count);
            _attributeDataList = attributeDataList;
            _avatarDetailModel = avatarDetailModel;
            _stageModel = stageModel;
            _stageItemModels = stageItemModels;
            // Filtering on this icon's AvatarItemID keeps other item types from affecting Count;
            // starting at 3, placing two leaves 1.
            _stageModel.StageItemModels.ObserveAdd().Where(e => e.Value.AvatarItemID == AvatarItemID)
                .Subscribe(_ => _count.Value -= 1);
            _stageModel.StageItemModels.ObserveRemove().Where(e => e.Value.AvatarItemID == AvatarItemID)
                .Subscribe(_ => _count.Value += 1);
        }

        private readonly List<AttributeData> _attributeDataList;
        private readonly AvatarDetailModel _avatarDetailModel;
        private readonly StageModel _stageModel;
        private readonly List<StageItemModel> _stageItemModels;
        private readonly ReactiveProperty<int> _count;
        private readonly ReactiveProperty<bool> _focus = new BoolReactiveProperty();
        private readonly ReactiveProperty<APP_DEFINE.SE_ID> _se = new ReactiveProperty<APP_DEFINE.SE_ID>();
        private readonly CompositeDisposable _disposables = new CompositeDisposable();


        public IReadOnlyReactiveProperty<int> Count => _count;
        public IReadOnlyReactiveProperty<bool> Focus => _focus;
        public IReadOnlyReactiveProperty<APP_DEFINE.SE_ID> Se => _se;

        public void Init()
        {
            // Every instance's OnFocus feeds the one Focus property, so the latest value from any
            // instance wins.
            _stageItemModels.ForEach(e => { e.OnFocus.Subscribe(l => { _focus.Value = l; }).AddTo(_disposables); });
        }

        public void Locate()
        {
            // First unlocates the placed instances that StageModel.CanLocate rejects, then adds
            // the remaining located ones to the stage.
            _stageItemModels.Where(e => e.Located.Value).Where(e => !_stageModel.CanLocate(e)).Foreach(e=> e.Located.Value = false);
            _stageItemModels.Where(e => e.Located.Value).Foreach(_stageModel.AddStageItem);
        }

        private bool CanLocate()
        {
            // True while at least one instance is unlocated; once all are placed, the drag methods
            // return at once.
            return _stageItemModels.Any(e => !e.Located.Value);
        }

        public void StartMoveAvatar()
        {
            if (!CanLocate()) return;
            // Takes the first unlocated instance in list order, sets Direction false, starts its
            // move and adds it to the stage, which lowers Count by one through the constructor
            // subscription.
            _target = _stageItemModels.First(e => !e.Located.Value);
            _target.Direction.Value = false;
            _target.StartMove();
            _stageModel.AddStageItem(_target);
        }

        public void MoveAvatar(Vector2 delta)
        {
            if(!CanLocate()) return;
            // Moves the instance chosen in StartMoveAvatar by the drag delta.
            _target.Move(delta);
        }

        public void EndMoveAvatar()
        {
            if(!CanLocate()) return;
            // The placement sound is set before the move ends, and _target is cleared so the next
            // drag picks a fresh instance.
            _se.Value = APP_DEFINE.SE_ID.HALL_LOCATED;
            _target.EndMove();
            _target = null;
        }

        public override void OpenDetail(float positionX)
        {
            _avatarDetailModel.OpenNormalAvatarDetail(positionX, Name.Value, Description, Rare.Value, _attributeDataList);
        }

        public void Reset()
        {
            _stageItemModels.ForEach(e =>
            {
                // Only located instances are removed from the stage, and each removal raises
                // Count; every instance is then reset.
                if (e.Located.Value)
                {
                    _stageModel.RemoveStageItem(e);
                }

                e.Reset();
            });
        }

        StageItemModel _target;

        public void UpdateData(List<UserHallTopIndexResponse.AvatarSet.Body> bodies)
        {
            Reset();
            // The loop runs up to Count after Reset. For example, with Count 3 and two bodies,
            // instances 0 and 1 get bodies and instance 2 gets null, while extra bodies are
            // ignored.
            for (int i = 0; i < _count.Value; i++)
            {
                if (i < bodies.Count)
                {
                    _stageItemModels[i].UpdateData(bodies[i]);
                }
                else
                {
                    _stageItemModels[i].UpdateData(null);
                }
            }

            // Instances left located by their update are added to the stage, and each addition
            // lowers Count.
            _stageItemModels.ForEach(e =>
            {
                if (e.Located.Value)
                {
                    _stageModel.AddStageItem(e);
                }
            });
        }

        public void OverwriteData()
        {
            _stageItemModels.ForEach(e =>
            {
                e.OverwriteData();
                // NewFlg is cleared only when an instance with this icon's AvatarItemID is located
                // after its own overwrite.
                if (e.AvatarItemID == AvatarItemID)
                {
                    if(e.Located.Value)
                    {
                        NewFlg.Value = false;
                    }
                }
            });
        }

        public void Unsubscribe()
        {
            _disposables.Clear();
        }

        //ドラッグによる位置移動
        //、中央リセットなどの時
        public void ResetCorrectVectorGetter()
        {
            // Applies only to instances currently placed on the stage.
            _stageItemModels.Where(e => e.Located.Value).Foreach(e=> e.ResetCorrectVectorGetter());
        }

        public void SetEventPosition()
        {
            _stageItemModels.Where(e => e.Located.Value).Foreach(e=>e.SetEventPosition());
        }
    }
}
