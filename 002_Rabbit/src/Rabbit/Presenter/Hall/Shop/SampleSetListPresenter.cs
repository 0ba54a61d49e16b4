/*
 * Fills a scroll list with one sample-set card per entry from the SampleSetListModel and passes
 * paging and view-ready calls on to the scroll component. Init builds every card up front, then
 * AddEnd closes the list.
 */
using Rabbit.Model.Hall.Shop;
using UnityEngine;

namespace Rabbit.Presenter.Hall.Shop
{
    public class SampleSetListPresenter : MonoBehaviour{
        [SerializeField] ScrollListComponent _scrollListComponent;

        private SampleSetListModel _sampleSetListModel = null;

        public void Init(SampleSetListModel sampleSetListModel)
        {
            _sampleSetListModel = sampleSetListModel;
            var sampleDataList = _sampleSetListModel.GetSampleDataList();
            for (int i = 0; i < sampleDataList.Count; i++)
            {
                var prefab = GetPrefab(sampleDataList[i]);
                _scrollListComponent.AddObject(prefab);
            }
            _scrollListComponent.AddEnd();
        }

        /// <summary>
        /// Clones the preloaded sample prefab through its SampleSetPresenter and initialises it
        /// before it joins the list.
        /// </summary>
        private GameObject GetPrefab(MstAvatarSampleData sampleData){
            var pre = GameObject.Instantiate(UtilComponent.GetPreLoadPrefab(PREFAB_PATH.PARTS.HALL.SHOP_AVATAR_SAMPLE)
                .GetComponent<SampleSetPresenter>());

            pre.Init(sampleData);

            return pre.gameObject;
        }
        
        public void Preped(){
            _scrollListComponent.SetViewPrep(true);
        }

        public void OnRight(){
            _scrollListComponent.OnNext();
        }

        public void OnLeft(){
            _scrollListComponent.OnBack();
        }
    }
}
