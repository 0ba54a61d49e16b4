/*
 * A movable stage item avatar that starts at its body's X and Y and exposes its facing and a
 * live-motion flag as reactive properties. Init calls the base ResetPosition once, on the first
 * parent change the input reports. Live motion starts and stops only while effects are enabled.
 */
using UniRx;
using UnityEngine;

namespace Rabbit.Hall.Preview
{
public class StageItemUseCase : AbstractMovableAvatarUseCase, IStageItemOutput, IMovableAvatar
{
    private readonly IStageItemInput _stageItemInput;
    private readonly ReactiveProperty<bool> _direction;
    private readonly ReactiveProperty<bool> _motion = new ReactiveProperty<bool>();

    public IReadOnlyReactiveProperty<bool> Direction { get { return _direction; } }
    public IReadOnlyReactiveProperty<bool> Motion { get { return _motion; } }

    public StageItemUseCase(IStageItemInput stageItemInput, int id, MstAvatarItem mstAvatarItem, AvatarSet.Body body)
        : base(id, mstAvatarItem, new Vector3(body.X, body.Y, 0))
    {
        _stageItemInput = stageItemInput;
        // Direction is true only when the body's Direction value is 1.
        _direction = new ReactiveProperty<bool>(body.Direction == 1);
    }

    public void Init()
    {
        _stageItemInput
            .OnParentChangedAsObservable()
            .First()
            .Subscribe(_ =>
        {
            ResetPosition();
        });
    }

    public void SetDirection(bool direction)
    {
        _direction.Value = direction;
    }

    public override void PlayLiveMotion()
    {
        if (EffectEnabled)
        {
            // SetValueAndForceNotify makes subscribers hear every play request, even when the flag
            // is already true.
            _motion.SetValueAndForceNotify(true);
        }
        
    }

    public override void StopLiveMotion()
    {
        if (EffectEnabled)
        {
            // Plain assignment, so stopping an item that is already stopped notifies no one.
            _motion.Value = false;
        }
    }

    
}
}
