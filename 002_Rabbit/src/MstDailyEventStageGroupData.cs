/// <summary>
/// A stage group row that adds seq_id and daily_id, which are read from the stored AppData on every
/// access rather than cached at construction.
/// </summary>
public class MstDailyEventStageGroupData : MstStageGroupData
{
        public int seq_id
        {
            get
            {
                return (int)appData["seq_id"];
            }
        }

        public int daily_id
        {
            get
            {
                return (int)appData["daily_id"];
            }
        }

        public MstDailyEventStageGroupData(AppData appData) : base(appData)
        { 
            this.appData = appData;
        }

}
