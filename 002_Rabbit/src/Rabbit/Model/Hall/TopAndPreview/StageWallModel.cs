/*
 * Places stage wall items where each position (front, wide, wing) and its blackout variant exclude
 * each other. When a new item is placed, any placed items in the paired group are removed, the
 * located count drops by one for each, and then the base Change places the new item.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using UniRx;

namespace Rabbit.Model.Hall.TopAndPreview
{
    public class StageWallModel : NormalAvatarModel
    {
        private enum Position
        {
            Front,
            Wide,
            Wing,
            FrontBlackout,
            WideBlackout,
            WingBlackout
        }

        public StageWallModel()
        {
        }

        public override void Change(int avatarItemID, CategoryData categoryData, bool fromIconTap)
        {
            // Removal is considered only when some placed item is in another position group and
            // some placed item has another ID. Replacing an item within the same group skips the
            // switch.
            if (_avatars.Any(e => e.Value.PositionGroup != categoryData.PositionGroup)
                && _avatars.Any(e => e.Key != avatarItemID))
            {
                // Each case removes only the paired group. For example, placing a Wing item (group
                // 2) removes WingBlackout items (group 5) but keeps Front and Wide ones. Groups
                // outside 0 to 5 match no case.
                switch ((Position) categoryData.PositionGroup)
                {
                    case Position.Front:
                        ForceRemove(e => e == Position.FrontBlackout);
                        break;
                    case Position.Wide:
                        ForceRemove(e => e == Position.WideBlackout);
                        break;
                    case Position.Wing:
                        ForceRemove(e => e == Position.WingBlackout);
                        break;
                    case Position.FrontBlackout:
                        ForceRemove(e => e == Position.Front);
                        break;
                    case Position.WideBlackout:
                        ForceRemove(e => e == Position.Wide);
                        break;
                    case Position.WingBlackout:
                        ForceRemove(e => e == Position.Wing);
                        break;
                }
            }

            base.Change(avatarItemID, categoryData);
        }

        private void ForceRemove(Func<Position, bool> condition)
        {
            // Keys are gathered into a list first so _avatars is not changed during enumeration.
            // The located count callback runs before each key is removed.
            var removeListKey = _avatars.AsSafeEnumerable().Where(e => condition.Invoke((Position)e.Value.PositionGroup)).Select(e => e.Key).ToList();

            foreach (int key in removeListKey)
            {
                _changeLocatedCount.Invoke(-1);
                _avatars.Remove(key);
            }
        }
    }
}
