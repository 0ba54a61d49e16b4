/*
 * Builds the state of one sub login bonus from a server response and cached master data. The
 * constructor reads the "no" list of received bonus numbers and maps each one to its grid number
 * through the item master. The last number read becomes the target, and its master row is kept;
 * the other members only expose these values.
 */
using UnityEngine;
using System.Collections.Generic;
using System;

namespace Rabbit.SubLoginBonus
{
    public class SubLoginBonusData
    {

        private readonly int _subLoginBonusId;

        private readonly int _gridNo;

        private readonly int _targetNo;

        private readonly int _beforeNo;

        private readonly APP_DEFINE.SUB_LOGIN_BONUS.BONUS_TYPE _bonusType;

        private readonly MstSubLoginBonusData _mstSubLoginBonus;

        private readonly MstSubLoginBonusItemData _mstSubLoginBonusItemData;

        private readonly Dictionary<int, int> _gotBonusNoDictionary;

        private readonly AppData appData;

        /// <summary>
        /// 新しいデータ
        /// </summary>
        /// <param name="subLoginBonusId"></param>
        /// <param name="subLoginBonusResponse"></param>
        public SubLoginBonusData(int subLoginBonusId,AppData subLoginBonusResponse)
        {
            appData = subLoginBonusResponse;
            _subLoginBonusId = subLoginBonusId;

            _gotBonusNoDictionary = new Dictionary<int, int>();
            // Every number must exist in Cache.mst.subLoginBonusItem for this id, and a repeated
            // number makes Dictionary.Add throw. If "no" is empty, _targetNo stays 0 and the item
            // lookup below uses key 0.
            foreach (AppData data in appData["no"])
            {
                var gotBonusId = (int)data;
                var gotGrid = Cache.mst.subLoginBonusItem[_subLoginBonusId][gotBonusId].GridNo;
                _gotBonusNoDictionary.Add(gotBonusId, gotGrid);
                // 順番的に最後に入ってくる Index所得のため
                _targetNo = gotBonusId;
                
            }

            // A response without "before_no" counts as 0.
            _beforeNo = !appData.ContainsKey("before_no") ? 0 : (int)appData["before_no"];
            _mstSubLoginBonus = Cache.mst.subLoginBonus[subLoginBonusId];
            _mstSubLoginBonusItemData = Cache.mst.subLoginBonusItem[_subLoginBonusId][_targetNo];
        }


        public int SubLoginBonusId
        {
            get { return _subLoginBonusId; }
        }

        public int AssetBundleId
        {
            get { return _mstSubLoginBonus.AssetsBundleId; }
        }

        public int GridNo
        {
            get { return _mstSubLoginBonusItemData.GridNo; }
        }

        public int TargetNo
        {
            get { return _targetNo; }
        }

        /// <summary>
        /// True when the newest received number equals before_no. For example, no [1,2,3] with
        /// before_no 3 gives target 3 and true; with before_no 2 it gives false.
        /// </summary>
        public bool ShowOnly
        {
            get { return _targetNo== _beforeNo; }
            
        }

        public APP_DEFINE.SUB_LOGIN_BONUS.BONUS_TYPE BonusType
        {
            get { return _mstSubLoginBonus.Type; }
        }

        public Dictionary<int, int> GotBonusNoDictionary
        {
            get
            {
                return _gotBonusNoDictionary;
            }
        }

        public DateTime OpenDate
        {
            get
            {
                return _mstSubLoginBonus.OpenDate;
            }
        }
        public DateTime CloseDate
        {
            get
            {
                return _mstSubLoginBonus.CloseDate;
            }
        }

        public AppData AppData
        {
            get
            {
                return appData;
            }
        }
    }
}
