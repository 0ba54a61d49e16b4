/*
 * Pairs a motion current level with its maximum for the idol detail panel. The maximum is fixed at
 * construction, while SetCurrentLv can change the current level.
 */
namespace Rabbit.Model.Hall.TopAndPreview
{
    public class MotionLv
    {
        private int _currentLv;
        private readonly int _maxLv;

        public MotionLv(int currentLv, int maxLv)
        {
            _currentLv = currentLv;
            _maxLv = maxLv;
        }

        public int CurrentLv { get { return _currentLv; } }

        public int MaxLv { get { return _maxLv; } }

        public void SetCurrentLv(int lv)
        {
            _currentLv = lv;
        }
    }
}
