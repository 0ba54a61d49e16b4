/*
 * Describes a skill for the idol detail panel: a name and description, which IdolIconModel leaves
 * empty when no master row matches, plus current and maximum levels. Only the current level can
 * change later, through SetCurrentLv.
 */
namespace Rabbit.Model.Hall.TopAndPreview
{
    public class SkillData
    {
        private readonly string _name;
        private readonly string _description;
        private readonly int _maxLv;
        private int _currentLv;

        public SkillData(string name, string description, int currentLv, int maxLv)
        {
            _name = name;
            _description = description;
            _currentLv = currentLv;
            _maxLv = maxLv;
        }

        public string Name { get { return _name; } }

        public string Description { get { return _description; } }

        public int CurrentLv { get { return _currentLv; } }

        public int MaxLv { get { return _maxLv; } }

        public void SetCurrentLv(int lv)
        {
            _currentLv = lv;
        }
    }
}
