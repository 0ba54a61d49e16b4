/*
 * Fills a level-up display. SetYellTexture loads an image named from the HALL_AVATAR_LV_UP format
 * and the character profile id, and SetLv writes the old and new levels.
 */
using UnityEngine;

namespace Rabbit.Helper.Hall.TopAndPreview
{
    public class AvatarLvUpAnimator : MonoBehaviour
    {
        [SerializeField] UIPanel _lvPanel;
        [SerializeField] GameImageView _yell;
        [SerializeField] UILabel _lvFromLabel;
        [SerializeField] UILabel _lvToLabel;
        [SerializeField] AvatarYellEffectSpriteGenerator _spriteGenerator;

        public void SetYellTexture(int charaProfileId)
        {
            var fileName = string.Format(APP_DEFINE.FILE.FORMAT_IMAGE_NAMES[APP_DEFINE.FILE.IMAGE_TYPE.HALL_AVATAR_LV_UP], charaProfileId);
            _yell.LoadImageName(fileName, false);
        }

        public void SetLv(int[] lvFromNumbers,int[] lvToNumbers)
        {
            var lvFromNumberStr = string.Empty;
            var lvToNumberStr = string.Empty;
            // Digits are joined without separators, e.g. from {1,2} and to {1,3} give "Lv.12" and
            // "13"; an empty array gives an empty number.
            foreach(var lv in lvFromNumbers)
            {
                lvFromNumberStr += lv;
            }
            foreach (var lv in lvToNumbers)
            {
                lvToNumberStr += lv;
            }
            _lvFromLabel.text = "Lv." + lvFromNumberStr.ToString();
            _lvToLabel.text = lvToNumberStr.ToString();
        }
    }
}
