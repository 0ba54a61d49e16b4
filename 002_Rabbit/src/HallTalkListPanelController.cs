/*
 * Hall talk list panel. Preparation requests the talk index from the server. The success handler
 * indexes the returned talks by talk ID, then builds a row for every master talk in TalkID order.
 * Rows for talks the server returned show a new icon unless their status is READ, and open that
 * talk. Other rows only show a message. The device status presenter is started when the panel
 * appears.
 */
using System.Collections.Generic;
using System.Linq;
using Rabbit.Model.Hall;
using Rabbit.Presenter.Hall;
using UnityEngine;

/// <summary>
/// ホールのトーク一覧: マスターのトークを並べ、サーバーの一覧にあるものを開く
/// </summary>
public class HallTalkListPanelController : PanelController
{
    [SerializeField]
    private UIGrid _grid;

    [SerializeField]
    private GameObject _talkPrefab;

    [Header("Presenters")]
    [SerializeField]
    private DeviceStatusPresenter _deviceStatusPresenter;

    protected override void ViewActionPrep()
    {
        var apiAccess = new ApiAccess(APP_DEFINE.API.HALL_TALK_INDEX, null, OnSuccessApi, ApiErrorViewApper);
        AppMgrs.access.AccessSet(apiAccess);
    }

    private void OnSuccessApi(ServerAccess access, AppData resultData)
    {
        // 解放済みのトーク talk_id -> talk_unique_id, status
        var userTalks = new Dictionary<int, AppData>();
        // If talk_id appears twice, the later entry replaces the earlier one.
        foreach (AppData talk in resultData["action"]["talk_list"])
        {
            userTalks[talk["talk_id"]] = talk;
        }

        foreach (var talk in Cache.mst.AvatarTalk.Values.OrderBy(e => e.TalkID))
        {
            // Copies are named after the talk; the lookups below expect the prefab to have
            // nameLabel, lvLabel and newIcon children and a UIButton.
            var obj = UtilComponent.CopyGameObject(_talkPrefab, _grid.transform, true, talk.Name);
            obj.transform.Find("nameLabel").GetComponent<UILabel>().text = talk.Name;
            obj.transform.Find("lvLabel").GetComponent<UILabel>().text = string.Format(MST_MESSAGE.HALL.TALK_LIST_LV_FORMAT, talk.Lv);

            AppData userTalk;
            var has = userTalks.TryGetValue(talk.TalkID, out userTalk);
            // The icon needs both a server entry and a status other than READ; has is checked
            // first, so userTalk is not read when the entry is absent.
            obj.transform.Find("newIcon").gameObject.SetActive(has && (int)userTalk["status"] != (int)AvatarTalkStatus.READ);
            if (!has)
            {
                // 必要なアイドルを持っていない
                EventDelegate.Add(obj.GetComponent<UIButton>().onClick, () => MessageModal(MST_MESSAGE.HALL.TALK_LIST_NOT_HAS));
                continue;
            }
            // A separate option is created for each row, so each click handler opens its own talk.
            var option = new HallTalkPanelOption(talk.TalkID, userTalk["talk_unique_id"]);
            EventDelegate.Add(obj.GetComponent<UIButton>().onClick, () =>
            {
                AppMgrs.audio.PlaySe(APP_DEFINE.SE_ID.DONE);
                AppMgrs.scene.Next(new HallPageOption(option), option, true);
            });
        }
        _grid.Reposition();

        // Preparation completes only in the success path, after the grid is built.
        ViewPreped();
    }

    protected override void ViewActionWillApper()
    {
        _deviceStatusPresenter.Init(new DeviceStatusModel());

        ViewDidApper();
    }
}
