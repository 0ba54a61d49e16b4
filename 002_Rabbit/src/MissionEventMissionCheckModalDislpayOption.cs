/*
 * Carries the data for a mission event mission-check modal: the user's map, its content data by
 * id, the selected mission ids and the area chip view. It also holds two optional callbacks,
 * addEndAction taking an int and releaseEndAction taking none, both null when omitted.
 */
using System;
using System.Collections.Generic;

public class MissionEventMissionCheckModalDislpayOption : ModalDisplayOption {
    public UserEventMissionMapData uMapData { get; private set; }
    public IDictionary<int, UserEventMissionContentData> uContentDatas { get; private set; }
    /// <summary>
    /// The caller's list reference is stored as is, so changes made through either reference are
    /// seen by both.
    /// </summary>
    public List<int> selectMissionIds { get; private set; }
    public MissionEventAreaChipDataView areaChip { get; private set; }
    public Action<int> addEndAction { get; private set; }
    public Action releaseEndAction { get; private set; }

    public MissionEventMissionCheckModalDislpayOption(UserEventMissionMapData uMapData, 
                                                        IDictionary<int, UserEventMissionContentData> uContentDatas,
                                                        List<int> selectMissionIds, MissionEventAreaChipDataView areaChip,
                                                        Action<int> addEndAction = null, Action releaseEndAction = null)
        : base(string.Empty, false) {
        this.uMapData = uMapData;
        this.uContentDatas = uContentDatas;
        this.selectMissionIds = selectMissionIds;
        this.areaChip = areaChip;
        this.addEndAction = addEndAction;
        this.releaseEndAction = releaseEndAction;
    }
}
