/*
 * Hall talk viewer. Preparation loads the talk's scenes ordered by SequenceNo and shows the first
 * one. Each screen click advances one scene. A click on the last scene sends the read request with
 * the talk's unique ID, and the talk list page opens once that request succeeds.
 */
using System.Collections.Generic;
using System.Linq;
using UnityEngine;

/// <summary>
/// ホールのトーク: シーンを1行ずつ見せ、最後まで読んだら既読にして一覧へ戻る
/// </summary>
public class HallTalkPanelController : PanelController
{
    [SerializeField]
    private UILabel _actorName;

    [SerializeField]
    private UILabel _message;

    private List<MstAvatarTalkScene> _scenes;
    private int _index;

    protected override void ViewActionPrep()
    {
        var option = (HallTalkPanelOption)panelDispOpt;
        // _index starts at 0, so the first scene shown has the lowest SequenceNo.
        _scenes = Cache.mst.AvatarTalkScene.Where(e => e.TalkID == option.TalkID).OrderBy(e => e.SequenceNo).ToList();
        ShowScene();

        ViewPreped();
    }

    private void ShowScene()
    {
        _actorName.text = _scenes[_index].ActorName;
        _message.text = _scenes[_index].Message;
    }

    public void OnClickScreen()
    {
        // For example, with 3 scenes the clicks at index 0 and 1 advance, and the click at index 2
        // sends the read request.
        if (_index + 1 < _scenes.Count)
        {
            _index++;
            ShowScene();
            return;
        }

        var option = (HallTalkPanelOption)panelDispOpt;
        var parameters = new Dictionary<object, object>();
        parameters.Add("talk_unique_id", option.TalkUniqueID);
        var apiAccess = new ApiAccess(APP_DEFINE.API.HALL_TALK_READ, parameters, (access, resultData) =>
        {
            var data = new HallTalkListPanelOption();
            AppMgrs.scene.Next(new HallPageOption(data), data, true);
        }, ApiErrorViewApper);
        // Moving back to the list happens only in the success callback.
        AppMgrs.access.AccessSet(apiAccess);
    }
}
