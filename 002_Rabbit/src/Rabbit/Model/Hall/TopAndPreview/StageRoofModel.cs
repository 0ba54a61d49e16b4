/*
 * Places stage roof items so that front or side roofs never sit together with wide ones. Before
 * the base Change places the new item, it removes placed items in the clashing position group and
 * lowers the located count once for each removed item.
 */
using System;
using System.Linq;
using UniRx;

namespace Rabbit.Model.Hall.TopAndPreview
{
    public class StageRoofModel : NormalAvatarModel
    {
        private enum Position
        {
            Front,
            Side,
            Wide
        }

        public StageRoofModel()
        {
        }

        public override void Change(int avatarItemID, CategoryData categoryData, bool fromIconTap)
        {
            // Clean-up runs only when some placed item has another position group and some placed
            // item has another ID. For example, placing a Wide roof (group 2) while a Front roof
            // (group 0) is placed removes the Front roof.
            if (_avatars.Any(e => e.Value.PositionGroup != categoryData.PositionGroup)
                && _avatars.Any(e => e.Key != avatarItemID))
            {
                // Groups outside 0 to 2 match no case and remove nothing.
                switch ((Position) categoryData.PositionGroup)
                {
                    case Position.Front:
                    case Position.Side:
                        ForceRemove(e => e == Position.Wide);
                        break;
                    case Position.Wide:
                        ForceRemove(e => e == Position.Front || e == Position.Side);
                        break;
                }
            }

            base.Change(avatarItemID, categoryData);
        }

        private void ForceRemove(Func<Position, bool> condition)
        {
            // Keys are collected into a list before any removal, so _avatars is not changed while
            // it is being enumerated.
            var removeListKey = _avatars.AsSafeEnumerable().Where(e => condition.Invoke((Position)e.Value.PositionGroup)).Select(e => e.Key).ToList();

            foreach (int key in removeListKey)
            {
                _changeLocatedCount.Invoke(-1);
                _avatars.Remove(key);
            }
        }
    }
}
