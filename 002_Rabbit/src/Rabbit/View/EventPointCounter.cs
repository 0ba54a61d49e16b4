/*
 * Writes a count into a label by passing it through _pointFormat with string.Format, so the format
 * needs a {0} placeholder for the number to appear.
 */
using UnityEngine;

namespace Rabbit.View
{
    /// <summary>
    /// アピールイベントのEVENTポイントを加算する際に使う
    /// </summary>
    class EventPointCounter : MonoBehaviour
    {
        //! イベントポイント画像を加工する為に用いるラベル
        [SerializeField] UILabel _point = null; 
        //! ポイントのフォーマット
        [SerializeField] string _pointFormat;

        /// <summary>
        /// カウントする
        /// </summary>
        /// <param name="count"></param>
        internal void SetCount(int count)
        {
            _point.text = string.Format(_pointFormat, count);
        }
    }
}
