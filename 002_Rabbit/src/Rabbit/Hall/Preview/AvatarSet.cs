/*
 * Builds an avatar set from an AppData response. Slot number, name, update date and new flag are
 * read only when their keys exist; otherwise they keep their type defaults. Each entry under the
 * body key becomes a nested Body that holds an avatar item id and placement values.
 * GetAvatarItemIdList reduces those bodies to the item ids the set uses.
 */
using System.Collections.Generic;
using System.Linq;
using System;
using System.Globalization;


namespace Rabbit.Hall.Preview
{
    public class AvatarSet
    {
        private readonly List<Body> body;

        private readonly int   slotNumber;
        private readonly string   name;
        private readonly bool      newFlg;
        private readonly DateTime  updateDate;
        
        public AvatarSet(AppData response)
        {
            if ( response.ContainsKey("slot_number" ) ) { slotNumber = (int)  response["slot_number"]; }
            if ( response.ContainsKey("name"        ) ) { name   = (string)   response["name"       ]; }
            if ( response.ContainsKey("update_date" ) ) { updateDate = (DateTime) response["update_date"]; }
            // new_flg arrives as an int, and only the value 1 gives true, so 0 and 2 both give
            // false.
            if ( response.ContainsKey("new_flg"     ) ) { newFlg = (int)      response["new_flg"    ] == 1; }
            body = new List<Body>();
            // Every entry of the response's body list becomes a Body, so each one must have an
            // avatar_item_id key.
            foreach (AppData data in response["body"]) {
                body.Add(new Body(data));
            }
        }
        
        public List<Body> BodyList
        {
            get { return body; }
        }

        public int SlotNumber
        {
            get { return slotNumber; }
        }

        public string Name
        {
            get { return name; }
        }

        public bool NewFlg
        {
            get { return newFlg; }
        }

        public DateTime UpdateDate
        {
            get { return updateDate; }
        }

        /// <summary>
        /// プレビューに必要なアバターリストを返す
        /// </summary>
        public List<int> GetAvatarItemIdList()
        {
            // Ids shared by several bodies collapse to one entry. For example, bodies with ids 7,
            // 3, 7 give a list of two ids, 7 and 3.
            return body.Select(e => e.AvatarItemID).Distinct().ToList();
        }

        /// <summary>
        /// Placement of one avatar item: float x and y plus int z and direction. Any value that is
        /// not supplied stays zero.
        /// </summary>
        public class Body
        {
            int avatar_item_id;
            float x;
            float y;
            int z;
            int direction;

            /// <summary>
            /// UserAvatarBodyのデータ
            /// </summary>
            public Body(AppData response)
            {
                // avatar_item_id is the one key read without a presence check; the four placement
                // keys below are optional.
                avatar_item_id = (int)  response["avatar_item_id"];
                // x and y arrive as strings and are parsed with the invariant culture's number
                // format.
                if ( response.ContainsKey("x"         ) ) { x = float.Parse((string) response["x"], CultureInfo.InvariantCulture); }
                if ( response.ContainsKey("y"         ) ) { y = float.Parse((string) response["y"], CultureInfo.InvariantCulture); }
                // Unlike x and y, z and direction are stored as ints and cast directly.
                if ( response.ContainsKey("z"         ) ) { z = (int)  response["z"]; }
                if ( response.ContainsKey("direction" ) ) { direction = (int)  response["direction"]; }
            }
            
            /// <summary>
            /// Only the item id is set here, so x, y, z and direction all stay zero.
            /// </summary>
            public Body(int avatarItemId)
            {
                avatar_item_id = avatarItemId;
            }

            /// <summary>
            /// Sets all five fields from the arguments, with no response data involved.
            /// </summary>
            public Body(int dummyItemId, float dummyX, float dummyY, int dummyZ, int dummyDirection)
            {
                avatar_item_id = dummyItemId;
                x               = dummyX;
                y               = dummyY;
                z               = dummyZ;
                direction       = dummyDirection;
            }

            public int AvatarItemID
            {
                get { return avatar_item_id; }
            }

            public float X
            {
                get { return x; }
            }

            public float Y
            {
                get { return y; }
            }

            public int Z
            {
                get { return z; }
            }

            public int Direction
            {
                get { return direction; }
            }
        }
    }
}
