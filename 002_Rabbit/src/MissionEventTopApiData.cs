/// <summary>
/// Fills the base mission event state on construction and adds viewAreaData, an area chosen by id
/// through SetViewAreaData and kept apart from selectAreaData.
/// </summary>
public class MissionEventTopApiData : MissionEventTopApiBase
{
  
    /// <summary>
    /// APIを元にしたEventTopApiオブジェクトを生成します。
    /// </summary>
    public MissionEventTopApiData(AppData appData, int eventId)
    {
        viewAreaData = null;
        SetEventMissionData(eventId, appData);
    }

    //選択アーリアデータ
    public UserEventMissionAreaData viewAreaData { get; private set; }

    public void SetViewAreaData(int areaId)
    {
        viewAreaData = uEventData[areaId];
    }
}
