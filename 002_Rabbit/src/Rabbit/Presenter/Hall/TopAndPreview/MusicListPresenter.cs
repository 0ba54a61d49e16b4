/*
 * Builds and runs the scrolling music selection list from a MusicListModel. Category and item
 * views are generated once from the model's first lists, laid out, and scrolled so the first item
 * starts centered. Centering callbacks from UICenterOnChild change the selected music in the model
 * and start the select animation. The animator's jacket-change event then loads the jacket and
 * plays a preview. Update separately reports selection changes of the object under
 * ObjectSelectTarget, using sibling indices as music indices.
 */
using System.Linq;
using System.Collections.Generic;
using Rabbit.Helper.Hall.TopAndPreview;
using Rabbit.Model.Hall.TopAndPreview;
using UniRx;
using UnityEngine;

namespace Rabbit.Presenter.Hall.TopAndPreview
{
    public class MusicListPresenter : MonoBehaviour
    {
        [SerializeField]
        GameImageView _jacket;
        [SerializeField]
        UIScrollView _musicCategoryScrollView;
        [SerializeField]
        UIGrid _musicCategoryGrid;
        [SerializeField]
        UICenterOnChild _centerOnChild;
        [SerializeField]
        UIScrollView _musicItemScrollView;
        [SerializeField]
        Transform _musicItemRoot;
        [SerializeField]
        UIWrapContent _wrapContent;
        [SerializeField]
        ObjectSelectTarget _objectSelectTarget;
        [SerializeField]
        MusicItemGenerator _musicItemGenerator;
        [SerializeField]
        MusicCategoryGenerator _musicCategoryGenerator;
        [SerializeField]
        MusicListAnimator _musicListAnimator;

        MusicListModel _musicListModel;
        GameObject _centeredObject;
        GameObject _centerViewbject;

        public void Init(MusicListModel musicListModel)
        {
            _musicListModel = musicListModel;
            // The model is initialised before any of its streams are subscribed.
            _musicListModel.Init();

            // Wraps the onCenter delegate as an observable; Skip(1) drops the first centering
            // callback.
            Observable.FromEvent<UICenterOnChild.OnCenterCallback, GameObject>(e => new UICenterOnChild.OnCenterCallback(x => e.Invoke(x)),
                e => _centerOnChild.onCenter += e,
                e => _centerOnChild.onCenter -= e).Skip(1)
                .Subscribe(OnCenter)
                .AddTo(this);

            _musicListAnimator.OnJacketChanged.Subscribe(_ =>
            {
                OnJacketChanged();
            }).AddTo(this);

            // Runs one frame after each time the model becomes active.
            _musicListModel.Active.Where(e => e).DelayFrame(1).Subscribe(_ =>
            {
                OnActive();
            });
            // Only the first emitted category and item lists are read, so the views are built
            // once.
            _musicListModel.MusicCategories.First().Subscribe(OnMusicCategoriesChanged);
            _musicListModel.MusicItems.First().Subscribe(OnMusicItemsChanged);
            _musicListModel.OnCategoryChangedAsObservable.Subscribe(OnCategoryChanged).AddTo(this);
            
        }
        
        void OnActive()
        {
            var itemPosition = _wrapContent.transform.localPosition;
            var clipRegion = _musicItemScrollView.panel.finalClipRegion;
            itemPosition.x = clipRegion.x;
            var x = itemPosition.x;
            var viewSize = _musicItemScrollView.panel.GetViewSize();
            // Moves the wrap content so its x sits half a view width left of the clip centre. A
            // clip centre of 0 with a 600-wide view gives x = -300.
            itemPosition.x = x - viewSize.x / 2;
            _wrapContent.transform.localPosition = itemPosition;

            var targetObjects = new List<GameObject>();
            var worldCorners = _musicItemScrollView.panel.worldCorners;
            // Corner 0 and corner 2 of the panel span its visible area, and only children whose
            // position falls inside it are faded in.
            var worldRect = new Rect(worldCorners[0], worldCorners[2] - worldCorners[0]);
            foreach (Transform t in _musicItemRoot)
            {
                if (worldRect.Contains(t.transform.position))
                {
                    targetObjects.Add(t.gameObject);
                }
            }

            _musicListAnimator.FadeIn(targetObjects);

            if (_centeredObject == null)
            {
                // 1曲目が真ん中に来るようにはじめに1度呼ぶ
                _centerOnChild.onCenter(_musicItemRoot.GetChild(0).gameObject);
            }

            // Clearing _centeredObject before re-invoking the callback makes OnCenter's inequality
            // check pass, so the current item is reselected each time the list becomes active.
            var nextCenterObj = _centeredObject;
            _centeredObject = null;
            _centerOnChild.onCenter(nextCenterObj);
        }

        void Update()
        {
            if (_objectSelectTarget.targetObject != null && _centerViewbject != _objectSelectTarget.targetObject)
            {
                if(_centerViewbject != null)
                {
                    // The previous target's sibling index is unselected before the new target's
                    // index is selected, so at most one entry stays selected through this path.
                    var index = _centerViewbject.transform.GetSiblingIndex();
                    _musicListModel.UnselectMusic(index);
                }

                _centerViewbject = _objectSelectTarget.targetObject;
                var currentIndex = _centerViewbject.transform.GetSiblingIndex();
                _musicListModel.SelectMusic(currentIndex);
            }
        }

        void OnMusicCategoriesChanged(List<MusicCategoryModel> musicCategories)
        {
            musicCategories.ForEach(e =>
            {
                var category = _musicCategoryGenerator.Generate(e);
                _musicCategoryGrid.AddChild(category);
                // The scale is reset to one after the item is added to the grid, and repositionNow
                // has the grid lay out all children again.
                category.localScale = Vector3.one;
            });

            _musicCategoryGrid.repositionNow = true;
        }

        void OnMusicItemsChanged(List<MusicItemModel> musicItems)
        {
            // The list needs wrapping only if more items exist than fit in the panel plus one. A
            // 500-high panel with 100-high items gives 5 + 1 = 6, so 6 items disable wrapping and
            // 7 keep it.
            var scrollable = Mathf.CeilToInt(_musicItemScrollView.panel.height / _wrapContent.itemSize) + 1 < musicItems.Count;

            if(!scrollable)
            {
                _wrapContent.maxIndex = musicItems.Count - 1;
                _wrapContent.enabled = false;
            }

             musicItems.Foreach(e =>
            {
                var music = _musicItemGenerator.Generate(e);
                music.SetParent(_musicItemRoot, false);
            });

            _wrapContent.SortAlphabetically();

            var index = 0;
            foreach (Transform t in _musicItemRoot)
            {
                // Stacks items downward one item size apart after sorting, so with a size of 100
                // the third child sits at y = -200.
                t.localPosition = new Vector3(0, -index * _wrapContent.itemSize);
                index++;
            }

            var panelTransform = _musicItemScrollView.panel.cachedTransform;
            var centeredObj = _musicItemRoot.GetChild(0).gameObject;
            var worldCorners = _musicItemScrollView.panel.worldCorners;
            // centerValue blends the bottom-left and top-right corners, and 0.5 gives the panel's
            // midpoint.
            var centerPoint = worldCorners[2] * _centerOnChild.centerValue + worldCorners[0] * (1f - _centerOnChild.centerValue);

            var itemPointer = panelTransform.InverseTransformPoint(centeredObj.transform.position);
            var offset = panelTransform.InverseTransformPoint(centerPoint);
            var offsetVec = itemPointer - offset;
            // Only the vertical distance between the first item and the centre point is kept.
            offsetVec.x = 0;
            offsetVec.z = 0;

            // Moving the panel by the offset while adding it to clipOffset scrolls the content
            // without moving the visible region, leaving the first item centered.
            panelTransform.localPosition = panelTransform.localPosition - offsetVec;

            var clipOffset = _musicItemScrollView.panel.clipOffset;
            clipOffset.x += offsetVec.x;
            clipOffset.y += offsetVec.y;
            _musicItemScrollView.panel.clipOffset = clipOffset;
        }

        void OnCategoryChanged(int index)
        {
            // The category index is used directly as a child index of the item root.
            _centerOnChild.CenterOn(_musicItemRoot.GetChild(index));
        }

        void OnSelectedMusicIDChanged(int musicID)
        {
            _jacket.LoadJacketImage(musicID);
        }

        void OnCenter(GameObject nextCenteredObject)
        {
            // Ignored while inactive or when the same object is centered again; otherwise the
            // sibling index becomes the model's current music.
            if (_musicListModel.Active.Value && _centeredObject != nextCenteredObject)
            {
                _centeredObject = nextCenteredObject;
                _musicListModel.ChangeMusicBy(_centeredObject.transform.GetSiblingIndex());
                _musicListAnimator.StartSelectAnimation();
            }
        }

        void OnJacketChanged()
        {
            // When active, loads the selected jacket and replaces any playing music with the
            // selected track's short preview.
            if (_musicListModel.Active.Value)
            {
                _jacket.LoadJacketImage(_musicListModel.SelectedMusicId.Value);
                AppMgrs.audio.PlaySe(APP_DEFINE.SE_ID.LIVE_MUSIC_SELECT, null);
                AppMgrs.audio.StopMusic();
                AppMgrs.audio.PlayShortMusic(_musicListModel.SelectedMusicId.Value);
            }
        }
    }
}
