/*
 * Turns a server response into a list of sub login bonuses and shows their dialogs one after
 * another. Init queues every bonus's asset bundle for one download. Its callback loads and shows
 * the dialog for the entry at _viewCount. Each dialog's decide action advances that cursor and
 * shows the next bonus, and after the last bonus the end action runs.
 */
namespace Rabbit.SubLoginBonus
{
    using System;
    using System.Linq;
    using System.Collections.Generic;
    using UnityEngine;

    public class SubLoginBonusManager
    {
        private readonly List<SubLoginBonusData> _subLoginBonusDataList;
        private Action _endAction;

        /// <summary>
        /// 見せたログインボーナス
        /// 複数見せる事が出来る
        /// </summary>
        private int _viewCount;

        public SubLoginBonusManager(AppData subLoginBonusResponse)
        {
            _subLoginBonusDataList = new List<SubLoginBonusData>();
            foreach (KeyValuePair<object, object> element in subLoginBonusResponse)
            {
                // Each response key is a numeric string parsed with int.Parse, which throws on a
                // non-numeric key; the value becomes that bonus's data.
                var data = new SubLoginBonusData(int.Parse((string)element.Key), (AppData)element.Value);
                _subLoginBonusDataList.Add(data);
            }
        }

        /// <summary>
        /// ログインボーナスを事前にロードする
        /// </summary>
        public void Init(Action endAction, bool showInfo)
        {
            // ここでスタート
            if (_subLoginBonusDataList.Count <= 0 && endAction != null)
            {
                endAction();
                return;
            }

            _endAction = endAction;
            // The download callback shows the dialog at the current cursor, which is 0 on the
            // first run.
            var resourceDownLoad = new ResourceDownLoad(_ =>
            {
                LoadSubLoginBonusModal();
            });

            foreach (var subLoginBonusData in _subLoginBonusDataList)
            {
                var path = string.Format(APP_DEFINE.FILE.ASSET_BUNDLE.SUB_LOGIN_BONUS, subLoginBonusData.AssetBundleId);
                resourceDownLoad.AddUnityAsset(path);
            }
            AppMgrs.access.AccessKeeperSet(resourceDownLoad, APP_DEFINE.ACCESS.LOADER_TYPE.Download);
        }

        private void LoadSubLoginBonusModal()
        {
            var path = string.Format(APP_DEFINE.FILE.ASSET_BUNDLE.SUB_LOGIN_BONUS, _subLoginBonusDataList[_viewCount].AssetBundleId);
            AppMgrs.assettBndle.LoadPrefab(path, UtilFile.GetPrefabName<SubLoginBonusDialog>(), ShowSubLoginBonusModal, false);
        }

        private void ShowSubLoginBonusModal(GameObject loadedPrefab)
        {
            // The once flag stops the decide action from running more than once for the same
            // dialog; a repeat would advance the cursor again and skip a bonus.
            var once = false;

            var subLoginBonusData = _subLoginBonusDataList[_viewCount];
            var dialog = DialogManager.Show<SubLoginBonusDialog>(loadedPrefab, false);
            dialog.SetData(subLoginBonusData);
            dialog.SetDecideAction((object[] objects) =>
            {
                if (!once)
                {
                    once = true;
                    OnHideSubLoginBonusModal();
                }
            });
        }

        private void OnHideSubLoginBonusModal()
        {
            _viewCount++;
            // After the last bonus the end action runs and no hide is called here; the dialog
            // hides itself in OnTapScreen.
            if (_viewCount >= _subLoginBonusDataList.Count)
            {
                _endAction?.Invoke();
                return;
            }

            // Otherwise the current dialog is hidden before the next bonus's prefab is loaded.
            DialogManager.Hide();
            LoadSubLoginBonusModal();
        }
    }
}
