/*
 * Requests the yell endpoint for one avatar item and turns the reply into a
 * UserHallTopYellResponse. GetResponse wraps the call in an observable that emits one response and
 * completes. The response reuses UserAvatarItemInfo from the hall top response for the updated
 * item. It also offers a lookup of the effect IDs of that item's motions.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using UniRx;

namespace Rabbit.Model.Hall.TopAndPreview
{
    public class UserHallTopYellRepository : IUserHallTopYellRepository
    {
        public IObservable<UserHallTopYellResponse> GetResponse(int avatarItemID)
        {
            return Observable.Create<UserHallTopYellResponse>(observer =>
            {
                var parameters = new Dictionary<object, object>();
                parameters.Add("avatar_item_id", avatarItemID);
                // Disposing the subscription only sets this flag: the request still runs, but its
                // callback returns without emitting.
                bool disposed = false;
                ApiAccess access = new ApiAccess(
                    "user/hall/top/yell",
                    parameters,
                    (_, response) =>
                    {
                        if (disposed) { return; }
                        observer.OnNext(new UserHallTopYellResponse(response));
                        observer.OnCompleted();
                    });
                // The request is queued per subscription, not when GetResponse is called, since
                // Observable.Create runs this body for each subscriber. Two subscribers send two
                // requests.
                AppMgrs.access.AccessSet(access, APP_DEFINE.ACCESS.LOADER_TYPE.WALL);
                return Disposable.Create(() =>
                {
                    disposed = true;
                });
            });
        }
    }

    public class UserHallTopYellResponse
    {
        private readonly bool _lvUpFlg;
        private readonly string _modalMessage;
        private readonly UserHallTopIndexResponse.UserAvatarItemInfo _userAvatarItemInfo;
        private readonly DateTime _fireDate;

        public UserHallTopYellResponse(AppData response)
        {
            AppData action = response["action"];
            _lvUpFlg = action["lv_up_flg"];
            _modalMessage = action["modal_message"];
            _userAvatarItemInfo = new UserHallTopIndexResponse.UserAvatarItemInfo(action["user_avatar_item_info"]);
            // notify_yell_date is optional; without it FireDate is DateTime.MinValue, which
            // callers can test for.
            _fireDate = action.ContainsKey("notify_yell_date") ? action["notify_yell_date"] : _fireDate = DateTime.MinValue;
        }

        public bool LvUpFlg
        {
            get { return _lvUpFlg; }
        }
        public string ModalMessage
        {
            get { return _modalMessage; }
        }
        public UserHallTopIndexResponse.UserAvatarItemInfo UserAvatarItemInfo
        {
            get { return _userAvatarItemInfo; }
        }
        public DateTime FireDate
        {
            get { return _fireDate; }
        }

        /// <summary>
        /// ユーザーの所持アバターが持つ出すパーティクルID
        /// </summary>
        /// <returns></returns>
        public List<int> GetUnlockedEffectResourceIdList()
        {
            // Single throws unless exactly one master entry has the motion ID. Effect IDs of 0 are
            // dropped and duplicates removed, keeping the order of the item's motion list.
            return _userAvatarItemInfo.MotionList
                .Select(e => Cache.mst.AvatarMotion.Single(l => l.Value.MotionID == e).Value.EffectResourceId)
                .Where(e => e != 0)
                .Distinct()
                .ToList();
        }
    }
}
