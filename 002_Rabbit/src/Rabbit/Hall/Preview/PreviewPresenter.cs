/*
 * Arranges the hall preview. Avatar objects made by the factory are placed under a root chosen by
 * their category and given that root's layer. The preview's output streams move this transform on
 * x, resize every listed camera's viewport and toggle the live effect. When the avatar collection
 * is reset, the direct children of every root are destroyed except the listed keepers, and
 * ResetAnchors lets outside code re-run anchor layout on the listed UI rects.
 */
using System;
using System.Linq;
using Rabbit.Hall.Common;
using UnityEngine;
using UniRx;

namespace Rabbit.Hall.Preview
{
    public class PreviewPresenter : MonoBehaviour
    {
        //================
        // Inspector
        //================
        [SerializeField] private UIWidget[] _avatarRoots;
        [SerializeField] private GameObject _defaultBackgroundScenery;
        [SerializeField] private GameObject _defaultBackgroundFloor;
        [SerializeField] private Transform[] _notRemoveObjects;
        [SerializeField] private GameObject _liveEffect;
        [SerializeField] private Camera[] _cameras;
        [SerializeField] private UIRect[] _anchors;

        public void Init(IPreviewOutput previewOutput, IAvatarObjectFactory avatarObjectFactory)
        {
            // The default scenery sprite is pinned to sorting order 100.
            _defaultBackgroundScenery.GetComponent<SpriteRenderer>().sortingOrder = 100;

            avatarObjectFactory.OnCreateAsObservable()
                .Subscribe(e => { AddAvatar(e.Item1, e.Item2); })
                .AddTo(this);

            // Positions are structs, so x is changed on a copy that is then assigned back; the
            // camera rect setters below use the same copy-and-assign pattern.
            previewOutput.LocalPositionX
                .Subscribe(e =>
                {
                    var localPosition = transform.localPosition;
                    localPosition.x = e;
                    transform.localPosition = localPosition;
                })
                .AddTo(this);
            previewOutput.ViewPortRectX.Subscribe(SetViewPortRectX).AddTo(this);
            previewOutput.ViewPortRectWidth.Subscribe(SetViewPortRectWidth).AddTo(this);

            // The live effect is optional; without it that stream is not subscribed.
            if (_liveEffect != null)
            {
                previewOutput.LiveEffectActive
                    .Subscribe(_liveEffect.SetActive)
                    .AddTo(this);
            }
            
            // Only a reset of the avatar collection clears the scene; single removals do not
            // trigger this.
            previewOutput.Avatars.ObserveReset()
                .Subscribe(_ =>
                {
                    RemoveAllAvatar();
                })
                .AddTo(this);
        }

        /// <summary>
        /// Names the object after the use case's Id and picks its root: idols and stage items share
        /// the idol root, walls and stickers use the wall root, and frames go to the wall root only
        /// in the NORMAL position group, otherwise to the new-frame root.
        /// </summary>
        private void AddAvatar(Transform avatar, AbstractAvatarUseCase avatarUseCase)
        {
            avatar.name = avatarUseCase.Id.ToString();

            Transform parent = null;
            switch (avatarUseCase.Category)
            {
                case CATEGORY.IDOL:
                    parent = _avatarRoots[(int) AVATAR_ROOT.IDOL].transform;
                    break;
                case CATEGORY.STAGE_ITEM:
                    parent = _avatarRoots[(int) AVATAR_ROOT.IDOL].transform;
                    break;
                case CATEGORY.BACKGROUND:
                    parent = _avatarRoots[(int) AVATAR_ROOT.BACKGROUND].transform;
                    break;
                case CATEGORY.STAGE_WALL:
                    parent = _avatarRoots[(int) AVATAR_ROOT.WALL].transform;
                    break;
                case CATEGORY.STAGE_ROOF:
                    parent = _avatarRoots[(int) AVATAR_ROOT.ROOF].transform;
                    break;
                case CATEGORY.FRAME:
                    parent = avatarUseCase.PositionGroup == AVATAR_POSITION_GROUP.NORMAL
                        ? _avatarRoots[(int) AVATAR_ROOT.WALL].transform
                        : _avatarRoots[(int) AVATAR_ROOT.NEW_FRAME].transform;
                    break;
                case CATEGORY.EFFECT:
                    parent = _avatarRoots[(int) AVATAR_ROOT.IDOL_EFFECT].transform;
                    break;
                case CATEGORY.STAGE_STICKER:
                    parent = _avatarRoots[(int) AVATAR_ROOT.WALL].transform;
                    break;
            }

            avatar.SetParent(parent, false);
            // The object always takes its root's layer; descendants follow only when its local z
            // is above -1, e.g. z = -1.0 keeps their layers and z = -0.5 does not.
            avatar.gameObject.layer = parent.gameObject.layer;
            
            if (avatar.localPosition.z <= -1.0f)
            {
                return;
            }

            // Passing true includes inactive descendants.
            avatar.GetComponentsInChildren<Transform>(true)
                .Foreach(e => { e.gameObject.layer = parent.gameObject.layer; });
        }

        /// <summary>
        /// Only direct children of each root are considered, and Destroy removes them at the end of
        /// the frame, so they stay in the hierarchy until then.
        /// </summary>
        private void RemoveAllAvatar()
        {
            _avatarRoots.Foreach(e =>
            {
                foreach (Transform child in e.transform)
                {
                    if (!_notRemoveObjects.Contains(child))
                    {
                        Destroy(child.gameObject);
                    }
                }
            });
        }
        
        /// <summary>
        /// Applies the same viewport x to every listed camera, keeping each camera's other rect
        /// values.
        /// </summary>
        private void SetViewPortRectX(float x)
        {
            _cameras.Foreach(e =>
            {
                var rect = e.rect;
                rect.x = x;
                e.rect = rect;
            });
        }

        private void SetViewPortRectWidth(float width)
        {
            _cameras.Foreach(e =>
            {
                var rect = e.rect;
                rect.width = width;
                e.rect = rect;
            });
        }

        public void ResetAnchors()
        {
            _anchors.Foreach(anchor => anchor.ResetAnchors());
        }
    }
}
