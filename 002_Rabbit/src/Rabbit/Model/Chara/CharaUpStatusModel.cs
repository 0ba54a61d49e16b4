/*
 * Holds a name and three status values as reactive properties, filled from either a character
 * profile id or a board data object. Each constructor only records its source and creates empty
 * properties. Initialize must be called afterward to read the master and user caches and set the
 * values, and it picks the path according to which constructor ran.
 */
using System.Linq;
using UniRx;

namespace Rabbit.Model.Chara
{
    public class CharaUpStatusModel : ICharaUpStatusModel
    {
        #region プロパティ

        public ReactiveProperty<string> Name
        {
            get { return _name; }
        }
        private ReactiveProperty<string> _name;

        public ReactiveProperty<int> Shout
        {
            get { return _shout; }
        }
        private ReactiveProperty<int> _shout;

        public ReactiveProperty<int> Beat
        {
            get { return _beat; }
        }
        private ReactiveProperty<int> _beat;

        public ReactiveProperty<int> Melody
        {
            get { return _melody; }
        }
        private ReactiveProperty<int> _melody;


        #endregion

        private int charaProfileId;
        private BoardUpStatusData boardUpStatusData;
        /// <summary>
        /// Initialize uses this to pick the source: true after the profile id constructor, false
        /// after the board constructor.
        /// </summary>
        private bool isCharaStatus = false;

        public CharaUpStatusModel(int charaProfileId)
        {
            this.charaProfileId = charaProfileId;
            this.isCharaStatus = true;
            Init();
        }

        public CharaUpStatusModel(BoardUpStatusData data)
        {
            this.isCharaStatus = false;
            this.boardUpStatusData = data;
            Init();
        }

        private void Init()
        {
            _name = new ReactiveProperty<string>();
            _shout = new ReactiveProperty<int>();
            _beat = new ReactiveProperty<int>();
            _melody = new ReactiveProperty<int>();
        }

        public void Initialize() {
            if (isCharaStatus)
            {
                InitializeCharaStatus();
            }
            else
            { 
                InitializeBoardStatus();
            }
        }
        private void InitializeCharaStatus(){
			// Both lookups use Single, so a missing or duplicated profile id throws instead of
			// leaving default values.
			var profileData = Cache.mst.charaProfile.Single( val => val.Value.charaProfileId.Equals( charaProfileId ) ).Value;
			_name.Value =profileData.name;

			var statusData = Cache.user.charaUpStatus.Single( val => val.Value.profile_id.Equals( charaProfileId ) ).Value;
			_shout.Value = statusData.shout;
			_beat.Value = statusData.beat;
			_melody.Value = statusData.melody;
		}

        private void InitializeBoardStatus()
        {
            // Only the name comes from the master cache; the three values are copied from the
            // board data passed to the constructor.
            var profileData = Cache.mst.growthBoardData.Single(val => val.Value.board_id.Equals(boardUpStatusData.boardId)).Value;
            _name.Value = profileData.board_name;
            
            _shout.Value = boardUpStatusData.shout;
            _beat.Value = boardUpStatusData.beat;
            _melody.Value = boardUpStatusData.melody;
        }
    }
}
