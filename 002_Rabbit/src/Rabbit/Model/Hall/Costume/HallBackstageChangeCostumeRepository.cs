/*
 * Sends the change-costume request for a character and costume id and returns the reply through an
 * observer. The success callback parses the user_avatar_item_info node under action and clears the
 * connecting flag. The coroutine polls that flag once per frame, then emits the parsed info and
 * completes unless cancellation was requested.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UniRx;
using Rabbit.Model.Hall.Common;

namespace Rabbit.Model.Hall.Costume
{
    /// <summary>
    /// アバターの着替えリクエスト先
    /// </summary>
    public class HallBackstageChangeCostumeRepository : IHallBackstageChangeCostumeRepository
    {
        public HallBackstageChangeCostumeRepository()
        {
        }

        /// <summary>
        /// アバターを着る
        /// </summary>
        public IEnumerator GetResponseCoroutine(IObserver<UserAvatarItemInfoResponse> observer,
            CancellationToken cancellationToken, int charaProfileId, int costumeId)
        {
            bool connecting = true;
            UserAvatarItemInfoResponse userAvatarItemInfo = null;

            Dictionary<object, object> requestParams = new Dictionary<object, object>();
            requestParams.Add("chara_profile_id", charaProfileId);
            requestParams.Add("costume_id", costumeId);

            ApiAccess access = new ApiAccess("user/hall/backstage/change_costume", requestParams, (serverAccess, response) =>
            {
                userAvatarItemInfo = new UserAvatarItemInfoResponse(response["action"]["user_avatar_item_info"]);
                connecting = false;
            });
            AppMgrs.access.AccessSet(access, APP_DEFINE.ACCESS.LOADER_TYPE.Normal);

            while (connecting)
            {
                yield return null;
            }

            // A cancelled subscriber gets neither the value nor completion, even though the
            // request has already been sent.
            if (!cancellationToken.IsCancellationRequested)
            {
                observer.OnNext(userAvatarItemInfo);
                observer.OnCompleted();
            }
        }
    }
}
