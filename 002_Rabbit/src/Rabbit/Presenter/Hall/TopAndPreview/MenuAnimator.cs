/*
 * Animates switches between hall menu screens by sliding and fading their header and footer
 * widgets. RunChangeMenuAnimation builds one DOTween sequence in which the current menu's widgets
 * fade out while the requested menu's widgets fade in. Each menu's widget Y positions are captured
 * the first time it fades in and are reused as fixed start points afterward.
 * OnAnimatingAsObservable reports when a change starts and ends.
 */
using System.Collections.Generic;
using DG.Tweening;
using UniRx;
using UnityEngine;

namespace Rabbit.Presenter.Hall.TopAndPreview {
    public class MenuAnimator : MonoBehaviour {

        /// <summary>
        /// Only TOP, PREVIEW, HALL_LIVE and FRIEND have widgets. Switching to or from PREVIEW_DRAG
        /// or PANORAMA adds no tween for that side but still changes the current menu.
        /// </summary>
        public enum MENU_TYPE {
            TOP = 1,
            PREVIEW = 2,
            PREVIEW_DRAG = 3,
            HALL_LIVE = 4,
            PANORAMA = 5,
            FRIEND = 6
        }

        [SerializeField]
        private UIWidget _topHeader;

        [SerializeField]
        private UIWidget _previewHeader;

        [SerializeField]
        private UIWidget _topFooter;

        [SerializeField]
        private UIWidget _previewFooter;

        [SerializeField]
        private UIWidget _hallLiveFooter;

        [SerializeField]
        private UIWidget _friendListFooter;

        [SerializeField]
        private float _headerMoveY;

        [SerializeField]
        private float _footerMoveY;

        [SerializeField]
        private float _duration;

        [SerializeField]
        private float _previewFooterStartPosYForSafeArea;

        [SerializeField]
        private BoxCollider _friendListCloseCollider;

        /// <summary>
        /// CreateFadeSequence and SetPosY read this field, so Tween changes it only between the
        /// fade-out half and the fade-in half.
        /// </summary>
        private MENU_TYPE _menuType = MENU_TYPE.TOP;

        /// <summary>
        /// Emits true when a change sequence starts. Emits false when the sequence is killed, which
        /// with DOTween's auto-kill happens after it completes.
        /// </summary>
        private readonly Subject<bool> _onAnimating = new Subject<bool>();

        public IObservable<bool> OnAnimatingAsObservable {
            get {
                return this._onAnimating;
            }
        }

        /// <summary>
        /// For each menu, index 0 holds the recorded header Y and index 1 the footer Y.
        /// float.MinValue marks a menu that has no header.
        /// </summary>
        private Dictionary<MENU_TYPE, float[]> defaultFadeInPosYDictionary = new Dictionary<MENU_TYPE, float[]>();

        void Start()
        {
        }

        public void RunChangeMenuAnimation(MENU_TYPE menuType)
        {
            if (_menuType == menuType) {
                return;
            }

            Tween(menuType);
        }

        private void Tween(MENU_TYPE menuType)
        {
            var sequence = DOTween.Sequence()
                         .OnStart(() => this._onAnimating.OnNext(true))
                         .OnKill(() => this._onAnimating.OnNext(false));
            var fadeSequence = DOTween.Sequence();

            // This is the fade-out of the outgoing menu. _menuType still names it here, so its
            // recorded positions are used if it has any.
            switch (_menuType)
            {
                case MENU_TYPE.TOP:
                    fadeSequence.Join(CreateFadeSequence(_topHeader, false, true));
                    fadeSequence.Join(CreateFadeSequence(_topFooter, false, false));
                    break;
                case MENU_TYPE.PREVIEW:
                    fadeSequence.Join(CreateFadeSequence(_previewHeader, false, true));
                    fadeSequence.Join(CreateFadeSequence(_previewFooter, false, false));
                    break;
                case MENU_TYPE.HALL_LIVE:
                    fadeSequence.Join(CreateFadeSequence(_hallLiveFooter, false, false));
                    break;
                case MENU_TYPE.FRIEND:
                    fadeSequence.Join(CreateFadeSequence(_friendListFooter, false, false));
                    // The friend list's close collider is turned off as soon as its footer starts
                    // leaving.
                    fadeSequence.OnStart(() => {
                        _friendListCloseCollider.enabled = false;
                    });
                    break;
            }

            _menuType = menuType;
            switch (_menuType)
            {
                case MENU_TYPE.TOP:
                    fadeSequence.Join(CreateFadeSequence(_topHeader, true, true));
                    fadeSequence.Join(CreateFadeSequence(_topFooter, true, false));
                    break;
                case MENU_TYPE.PREVIEW:
                    fadeSequence.Join(CreateFadeSequence(_previewHeader, true, true));
                    fadeSequence.Join(CreateFadeSequence(_previewFooter, true, false));
                    break;
                case MENU_TYPE.HALL_LIVE:
                    fadeSequence.Join(CreateFadeSequence(_hallLiveFooter, true, false));
                    break;
                case MENU_TYPE.FRIEND:
                    fadeSequence.Join(CreateFadeSequence(_friendListFooter, true, false));
                    // It is turned back on only after its footer has finished arriving.
                    fadeSequence.OnComplete(() => {
                        _friendListCloseCollider.enabled = true;
                    });
                    break;
            }

            sequence.Append(fadeSequence);
            sequence.Play();
        }

        /// <summary>
        /// Headers and footers move in opposite directions, and fade-out reverses fade-in. Example
        /// with _headerMoveY 100 and a recorded header Y of 500: fade-in moves 500 to 400 with
        /// alpha going to 1, and fade-out moves 400 to 500 with alpha going to 0. A footer recorded
        /// at -500 with _footerMoveY 100 moves -500 to -400 in and -400 to -500 out.
        /// </summary>
        private Sequence CreateFadeSequence(UIWidget target, bool fadeIn, bool isHeader)
        {
            // Positions are captured only on a menu's first fade-in, before this call moves
            // anything.
            if (!defaultFadeInPosYDictionary.ContainsKey(_menuType) && fadeIn) {
                defaultFadeInPosYDictionary.Add(_menuType, new float[2]);
                SetPosY();
            }

            // A menu that has never faded in, such as the starting TOP menu on its first fade-out,
            // has no entry, so its widget moves from wherever it currently is.
            if (defaultFadeInPosYDictionary.ContainsKey(_menuType)) {
                target.transform.localPosition = new Vector3(
                    target.transform.localPosition.x,
                    GetStartPosY(fadeIn, isHeader),
                    target.transform.localPosition.z
                );
            }

            float toPosY;
            var posY = target.transform.localPosition.y;
            var moveY = isHeader ? _headerMoveY : _footerMoveY;
            moveY = fadeIn != isHeader ? moveY : -moveY;
            toPosY = posY + moveY;
            var alpha = fadeIn ? 1.0f : 0.0f;

            return DOTween.Sequence()
                          .Append(target.transform.DOLocalMoveY(toPosY, _duration))
                          .Join(DOTween.ToAlpha(
                              () => target.color,
                              color => target.color = color,
                              alpha,
                              _duration
                          ));
        }

        private void SetPosY()
        {
            UIWidget header = null;
            UIWidget footer = null;
            switch (_menuType) {
                case MENU_TYPE.TOP:
                    header = _topHeader;
                    footer = _topFooter;
                    break;
                case MENU_TYPE.PREVIEW:
                    header = _previewHeader;
                    footer = _previewFooter;
                    break;
                case MENU_TYPE.HALL_LIVE:
                    footer = _hallLiveFooter;
                    break;
                case MENU_TYPE.FRIEND:
                    footer = _friendListFooter;
                    break;
                default:
                    return;
            }

            defaultFadeInPosYDictionary[_menuType][0] = header == null
                ? float.MinValue
                : header.transform.localPosition.y;
            defaultFadeInPosYDictionary[_menuType][1] = footer == null
                ? float.MinValue
                : footer.transform.localPosition.y;
        }

        /// <summary>
        /// Fade-out starts where fade-in ends: the header sits _headerMoveY below its recorded Y,
        /// and the footer sits _footerMoveY above its recorded Y.
        /// </summary>
        private float GetStartPosY(bool isFadeIn, bool isHeader)
        {
            var posYArray = defaultFadeInPosYDictionary[_menuType];

            if (isFadeIn) {
                return isHeader ? posYArray[0] : posYArray[1];
            }

            var posY = isHeader ? _headerMoveY : _footerMoveY;

            return isHeader ? posYArray[0] - posY : posYArray[1] + posY;
        }
    }
}
