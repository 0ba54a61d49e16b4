/*
 * Starts or stops together every ParticleSystem in a list assigned in the inspector.
 */
using System.Collections.Generic;
using UnityEngine;

namespace Rabbit.Helper.Hall.TopAndPreview
{
    // ライブ演出を管理する
    public class StageEffector : MonoBehaviour
    {
        // ステージに出てくるエフェクトを起動する｜停止する
        // ステージに置いてあるエフェクトを画面遷移時に起動する場合があるので
        // あらかじめ調整してあるParticleSystemの起動をスクリプトで管理する事にした
        [SerializeField]
        private List<ParticleSystem> _particles;

        /// <summary>
        /// True calls Play on each system and false calls Stop; an empty list changes nothing.
        /// </summary>
        public void SetActive(bool active)
        {
            _particles.ForEach(e =>
            {
                if (active)
                {
                    e.Play();
                }
                else
                {
                    e.Stop();
                }
            });
        }
    }
}
