/*
 * Carries an avatar item's category, item ID and position group for placement logic. The raw
 * category number is cast straight to CATEGORY, so an unlisted number is kept as an unnamed enum
 * value.
 */
namespace Rabbit.Model.Hall.TopAndPreview
{
    public class CategoryData
    {
        private readonly CATEGORY _category;
        private readonly int _avatarItemId;
        private readonly int _positionGroup;

        public CategoryData(int category, int avatarItemId, int positionGroup)
        {
            _category = (CATEGORY) category;
            _avatarItemId = avatarItemId;
            _positionGroup = positionGroup;
        }

        public CATEGORY Category { get { return _category; } }

        public int AvatarItemId { get { return _avatarItemId; } }

        public int PositionGroup { get { return _positionGroup; } }
    }
}
