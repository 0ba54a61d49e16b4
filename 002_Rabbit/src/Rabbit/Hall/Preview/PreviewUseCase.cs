/*
 * Holds the avatars of a hall preview and moves them through idle wandering, live lineup, live
 * motions and dances. AddAvatarsCoroutine builds avatars one at a time through the factory and
 * keeps them in a reactive collection that views can observe. Reactive values for horizontal
 * offset, viewport rect and live effect state sit beside that collection. Sorting orders are only
 * recalculated once Init has subscribed to the input's update stream, and Unsubscribe releases
 * that subscription. A live is run by PrepareLive to line idols up, then StartLive to play motions
 * and raise the effect flag, then FinishLive and EndLive to switch idols to after-live and jump
 * motions.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using UniRx;
using UnityEngine;

namespace Rabbit.Hall.Preview
{
public class PreviewUseCase : IPreviewOutput
{
    private readonly IPreviewInput _previewInput;
    private readonly IAvatarFactory _avatarFactory;
    private readonly Common.MotionModel _motionModel;

    private readonly ReactiveProperty<float> _localPositionX = new ReactiveProperty<float>();
    private readonly ReactiveProperty<float> _viewPortRectX = new ReactiveProperty<float>(0);
    private readonly ReactiveProperty<float> _viewPortRectWidth = new ReactiveProperty<float>(1);
    private readonly ReactiveProperty<bool> _liveEffectActive = new ReactiveProperty<bool>();
    /// <summary>
    /// Kept in creation order, which matters because AlignmentAvatars gives each idol its standing
    /// slot by its index among the idols.
    /// </summary>
    private readonly ReactiveCollection<AbstractAvatarUseCase> _avatars = new ReactiveCollection<AbstractAvatarUseCase>();
    private readonly CompositeDisposable _disposables = new CompositeDisposable();

    /// <summary>
    /// Passed to the factory as each new avatar's id and only ever incremented, so RemoveAvatars
    /// does not reset it and ids are not reused.
    /// </summary>
    private int _avatarCount = 0;
    /// <summary>
    /// True only until the first AutoMove call, letting the input choose first-time random
    /// positions differently.
    /// </summary>
    private bool _first = true;

    public IReadOnlyReactiveProperty<float> LocalPositionX { get { return _localPositionX; } }
    public IReadOnlyReactiveProperty<float> ViewPortRectX { get { return _viewPortRectX; } }
    public IReadOnlyReactiveProperty<float> ViewPortRectWidth { get { return _viewPortRectWidth; } }
    public IReadOnlyReactiveProperty<bool> LiveEffectActive { get { return _liveEffectActive; } }
    public IReadOnlyReactiveCollection<AbstractAvatarUseCase> Avatars { get { return _avatars; } }

    /// <summary>
    /// Standing slots keyed by idol count from 1 to 12, with exactly n positions for n idols;
    /// counts outside that range have no entry. From 8 idols on, seven stand in a row at y -0.4 and
    /// the rest in a second row at y -0.1. For example, with 9 idols the eighth goes to (-0.2,
    /// -0.1).
    /// </summary>
    static readonly Dictionary<int, Vector2[]> LiveStandingPositionDictionary = new Dictionary<int, Vector2[]>()
    {
        {1, new Vector2[]{new Vector2(0, -0.3f)}},
        {2, new Vector2[]{new Vector2(-0.3f, -0.3f), new Vector2(0.3f, -0.3f)}},
        {3, new Vector2[]{new Vector2(-0.6f, -0.3f), new Vector2(0, -0.3f), new Vector2(0.6f, -0.3f)}},
        {4, new Vector2[]{new Vector2(-0.9f, -0.3f), new Vector2(-0.3f, -0.3f), new Vector2(0.3f, -0.3f), new Vector2(0.9f, -0.3f)}},
        {5, new Vector2[]{new Vector2(-0.9f, -0.3f), new Vector2(-0.45f, -0.3f), new Vector2(0, -0.3f), new Vector2(0.45f, -0.3f), new Vector2(0.9f, -0.3f)}},
        {6, new Vector2[]{new Vector2(-0.9f, -0.3f), new Vector2(-0.6f, -0.3f), new Vector2(-0.3f, -0.3f), new Vector2(0.3f, -0.3f), new Vector2(0.6f, -0.3f), new Vector2(0.9f, -0.3f)}},
        {7, new Vector2[]{new Vector2(-0.99f, -0.3f), new Vector2(-0.66f, -0.3f), new Vector2(-0.33f, -0.3f), new Vector2(0, -0.3f), new Vector2(0.33f, -0.3f), new Vector2(0.66f, -0.3f), new Vector2(0.99f, -0.3f)}},
        {8, new Vector2[]{new Vector2(-0.99f, -0.4f), new Vector2(-0.66f, -0.4f), new Vector2(-0.33f, -0.4f), new Vector2(0, -0.4f), new Vector2(0.33f, -0.4f), new Vector2(0.66f, -0.4f), new Vector2(0.99f, -0.4f), new Vector2(0, -0.1f)}},
        {9, new Vector2[]{new Vector2(-0.99f, -0.4f), new Vector2(-0.66f, -0.4f), new Vector2(-0.33f, -0.4f), new Vector2(0, -0.4f), new Vector2(0.33f, -0.4f), new Vector2(0.66f, -0.4f), new Vector2(0.99f, -0.4f), new Vector2(-0.2f, -0.1f), new Vector2(0.2f, -0.1f)}},
        {10, new Vector2[]{new Vector2(-0.99f, -0.4f), new Vector2(-0.66f, -0.4f), new Vector2(-0.33f, -0.4f), new Vector2(0, -0.4f), new Vector2(0.33f, -0.4f), new Vector2(0.66f, -0.4f), new Vector2(0.99f, -0.4f), new Vector2(-0.5f, -0.1f), new Vector2(0, -0.1f), new Vector2(0.5f, -0.1f)}},
        {11, new Vector2[]{new Vector2(-0.99f, -0.4f), new Vector2(-0.66f, -0.4f), new Vector2(-0.33f, -0.4f), new Vector2(0, -0.4f), new Vector2(0.33f, -0.4f), new Vector2(0.66f, -0.4f), new Vector2(0.99f, -0.4f), new Vector2(-0.6f, -0.1f), new Vector2(-0.2f, -0.1f), new Vector2(0.2f, -0.1f), new Vector2(0.6f, -0.1f)}},
        {12, new Vector2[]{new Vector2(-0.99f, -0.4f), new Vector2(-0.66f, -0.4f), new Vector2(-0.33f, -0.4f), new Vector2(0, -0.4f), new Vector2(0.33f, -0.4f), new Vector2(0.66f, -0.4f), new Vector2(0.99f, -0.4f), new Vector2(-0.8f, -0.1f), new Vector2(-0.4f, -0.1f), new Vector2(0, -0.1f), new Vector2(0.4f, -0.1f), new Vector2(0.8f, -0.1f)}},
    };

    public PreviewUseCase(IPreviewInput previewInput, IAvatarFactory avatarFactory)
    {
        _previewInput = previewInput;
        _avatarFactory = avatarFactory;
    }

    public void Init()
    {
        // ソーティングオーダー更新
        _previewInput
            .OnUpdateSortingOrderAsObservable()
            .Subscribe(_ =>
        {
            // Sorts idols and stage items by descending y and raises the order by 10 each time y
            // changes, so avatars at equal height share an order and lower avatars draw above
            // higher ones. For ys 0.5, 0.5, -0.2 the orders are 10, 10, 20. Because lastPositionY
            // starts at 0, an avatar whose y is exactly 0 at the top of the list keeps order 0.
            var sortingOrder = 0;
            var lastPositionY = 0f;
            _avatars
                .Where(e => e.Category == Common.CATEGORY.IDOL || e.Category == Common.CATEGORY.STAGE_ITEM)
                .Cast<AbstractMovableAvatarUseCase>()
                .OrderByDescending(e => e.Position.Value.y)
                .Foreach(e =>
                {
                    var position = e.Position.Value;
                    // Comparing against float.Epsilon is in effect an exact inequality test.
                    if (Math.Abs(position.y - lastPositionY) >=  float.Epsilon)
                    {
                        sortingOrder += 10;
                    }
                    e.SetSortingOrder(sortingOrder);
                    lastPositionY = e.Position.Value.y;
                });
        })
            .AddTo(_disposables);
    }

    public void AutoMove()
    {
        _avatars
            .Where(e => e.Category == Common.CATEGORY.IDOL)
            .Cast<IdolUseCase>()
            .Foreach(e =>
        {
            // Each idol gets its own random position and then wanders on its own.
            e.SetPosition(_previewInput.GetRandomPosition(_first));
            e.SetAutoMoveEnabled(true);
        });

        _first = false;
    }

    /// <summary>
    /// Builds the set's bodies one after another, adding each avatar before the next one starts. An
    /// error is reported through OnError and ends the coroutine, but avatars added before it stay
    /// in the collection. The token is checked only after the loop: OnNext is sent only if there
    /// was no cancellation, and OnCompleted is sent in either case.
    /// </summary>
    public System.Collections.IEnumerator AddAvatarsCoroutine(IObserver<Unit> observer, CancellationToken cancellationToken, AvatarSet avatarSet, List<Model.Hall.Common.UserAvatarItemInfoResponse> avatarItemInfoResponse = null)
    {
        foreach (var body in avatarSet.BodyList)
        {
            // Single throws unless exactly one master item has this id.
            var value = Cache.mst.AvatarItem.Single(e => e.Value.AvatarItemID == body.AvatarItemID).Value;
            Model.Hall.Common.UserAvatarItemInfoResponse avatarItemInfo = null;
            // Item info is only looked up for category 1 items, and only when a response list was
            // given; Single again requires exactly one match.
            if (avatarItemInfoResponse != null && value.Category == 1)
            {
                avatarItemInfo = avatarItemInfoResponse.Single(e => e.AvatarItemID == body.AvatarItemID);
            }
            var avatarOperator = Observable
                .FromCoroutine<AbstractAvatarUseCase>((observer_, cancellationToken_) => _avatarFactory.CreateCoroutine(observer_, cancellationToken_, _avatarCount, body, _previewInput.GetRandomPosition, avatarItemInfo))
                .ToYieldInstruction(true);

            // The instruction is polled once per frame instead of being yielded, so the error can
            // be checked through HasError below.
            while (!avatarOperator.IsDone)
            {
                yield return null;
            }

            if (avatarOperator.HasError)
            {
                observer.OnError(avatarOperator.Error);
                yield break;
            }

            _avatars.Add(avatarOperator.Result);
            _avatarCount++;
        }

        if (!cancellationToken.IsCancellationRequested)
        {
            observer.OnNext(Unit.Default);
        }

        observer.OnCompleted();
    }

    public void RemoveAvatars()
    {
        // Only empties the collection; the id counter keeps counting.
        _avatars.Clear();
    }

    public void SetEffectEnabled(bool enabled)
    {
        _avatars.Foreach(e => e.SetEffectEnabled(enabled));
    }

    public void SetLocalPositionX(float localPositionX)
    {
        _localPositionX.Value = localPositionX;
    }

    public void SetViewPortRectX(float x)
    {
        _viewPortRectX.Value = x;
    }

    public void SetViewPortRectWidth(float width)
    {
        _viewPortRectWidth.Value = width;
    }

    public void PrepareLive()
    {
        AlignmentAvatars(LiveStandingPositionDictionary);
    }

    public void AlignmentAvatars(Dictionary<int, Vector2[]> liveStandingPositionDictionary)
    {
        // Turns off wandering, sets the before-live motion, clears flipping and places each idol
        // at the slot matching its index. With 3 idols they stand at x -0.6, 0 and 0.6, all at y
        // -0.3.
        var idolUseCases = _avatars.Where(e => e.Category == Common.CATEGORY.IDOL).Cast<IdolUseCase>().ToList();

        if (idolUseCases.Count > 0)
        {
            var standingPositionArray = liveStandingPositionDictionary[idolUseCases.Count];
            idolUseCases.Foreach(e =>
            {
                e.SetAutoMoveEnabled(false);
                e.SetMotion(Common.SITUATION.BEFORE_LIVE);
                e.SetFlipX(false);
                var i = idolUseCases.IndexOf(e);
                e.SetPosition(standingPositionArray[i]);
            });
        }
    }

    public void StartLive()
    {
        // Effect avatars are left out here and are started separately by PlayEffect.
        _avatars
            .Where(e => e.Category != Common.CATEGORY.EFFECT)
            .Foreach(e => e.PlayLiveMotion());
        _liveEffectActive.Value = true;
    }

    public void FinishLive()
    {
        _avatars
            .Where(e => e.Category == Common.CATEGORY.IDOL)
            .Cast<IdolUseCase>()
            .Foreach(e =>
        {
            e.SetMotion(Common.SITUATION.AFTER_LIVE);
        });

        _liveEffectActive.Value = false;
    }

    public void EndLive()
    {
        _avatars
            .Where(e => e.Category == Common.CATEGORY.IDOL)
            .Cast<IdolUseCase>()
            .Foreach(e =>
            {
                e.SetMotion(Common.SITUATION.JUMP);
            });
    }

    public void PlayEffect()
    {
        // Only effect avatars not already in motion are started, so calling this again does not
        // restart running effects.
        _avatars.Where(e => e.Category == Common.CATEGORY.EFFECT).Cast<AvatarUseCase>().Where(e => !e.IsMotion).Foreach(e => e.PlayLiveMotion());
    }

    public void PlayDance(Common.SITUATION situation)
    {
        // Idols already dancing are skipped. Each other idol plays the given motion, and when its
        // first Spine animation completes it returns to its live motion.
        _avatars
            .Where(e => e.Category == Common.CATEGORY.IDOL)
            .Cast<IdolUseCase>()
            .Where(e => !e.Dancing)
            .Foreach(e =>
        {
            e.SetMotion(situation);
            e
                .OnCompleteSpineAnimationAsObservable()
                .First()
                .Subscribe(_ =>
                {
                    e.PlayLiveMotion();
                });
        });
    }

    public void PlayMotion(Common.SITUATION situation)
    {
        // Same flow as PlayDance: idols that are not dancing play the motion once and then return
        // to their live motion.
        _avatars
            .Where(e => e.Category == Common.CATEGORY.IDOL)
            .Cast<IdolUseCase>()
            .Where(e => !e.Dancing)
            .Foreach(e =>
        {
            e.SetMotion(situation);
            e
                .OnCompleteSpineAnimationAsObservable()
                .First()
                .Subscribe(_ =>
                {
                    e.PlayLiveMotion();
                });
        });
    }

    public int GetIdolCount()
    {
        return _avatars.Where(e => e.Category == Common.CATEGORY.IDOL).Count();
    }

    public bool HasEffect()
    {
        // True when at least one effect avatar is present.
        return _avatars.Where(e => e.Category == Common.CATEGORY.EFFECT).Count() > 0;
    }

    public int GetUnlockMotionIdolCount()
    {
        return _avatars
            .Where(e => e.Category == Common.CATEGORY.IDOL)
            .Cast<IdolUseCase>()
            .Where(e => e.HasUnlockMotion()).Count();
    }

    public void Unsubscribe()
    {
        // CompositeDisposable.Clear disposes the subscriptions but keeps the container usable, so
        // Init can subscribe again.
        _disposables.Clear();
    }
}
}
