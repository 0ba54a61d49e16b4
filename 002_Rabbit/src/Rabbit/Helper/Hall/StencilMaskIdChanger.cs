/*
 * Gives each avatar instance its own stencil value by writing a _MaskLayer float into the
 * materials of selected child renderers. Set, run from the context menu, collects child particle
 * and sprite renderers whose shared material has that property and stores them in the serialized
 * lists. Start then writes the current static counter into each listed renderer's material and
 * advances it. Because the counter is static, all instances share one sequence, so objects started
 * one after another get consecutive values.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;

namespace Rabbit.Helper.Hall
{
    /// <summary>
    /// アバター用ステンシル設定変更クラス
    /// </summary>
    public class StencilMaskIdChanger : MonoBehaviour
    {
        [SerializeField]
        private List<ParticleSystemRenderer> particleSystemRendererList; // 調整対象のパーティクルシステムレンダラーリスト
        [SerializeField]
        private List<SpriteRenderer> spriteRendererList; // 調整対象のスプライトレンダラーリスト

        private const int MAX_STENCIL_ID = 200; // 最大ステンシルID
        /// <summary>
        /// Cycles from 1 to 200: three instances starting from 1 get 1, 2 and 3, and after 200 the
        /// next value is 1.
        /// </summary>
        private static int maskId = 1;

        /// <summary>
        /// 調整対象のレンダラーを抽出して保持する。
        /// </summary>
        [ContextMenu("Set")]
        public void Set()
        {
            // すべてのRendererコンポーネントを取得
            var particleSystemRenderers = transform.GetComponentsInChildren<ParticleSystemRenderer>();
            // 自身のmaterialから_MaskLayerプロパティがあるレンダラーのみ抽出
            this.particleSystemRendererList =
                particleSystemRenderers.Where(psRenderer => psRenderer.sharedMaterial.HasProperty("_MaskLayer"))
                .ToList();

            // すべてのRendererコンポーネントを取得
            var spriteRenderers = transform.GetComponentsInChildren<SpriteRenderer>();
            // 自身のmaterialから_MaskLayerプロパティがあるレンダラーのみ抽出
            this.spriteRendererList =
                spriteRenderers.Where(sRenderer => sRenderer.sharedMaterial.HasProperty("_MaskLayer"))
                .ToList();
        }

        /// <summary>
        /// ステンシル設定値のランダム生成を行い調整を行う。
        /// </summary>
        [ContextMenu("Test Change Mask Ids")]
        public void TestChangeMaskIds()
        {
            // Random.Range with int arguments excludes the upper bound, so this picks 1 to 199.
            maskId = UnityEngine.Random.Range(1, MAX_STENCIL_ID);
            ChangeMaskIds();
        }

        /// <summary>
        /// 起動時に自動的に調整を行う
        /// </summary>
        void Start()
        {
            ChangeMaskIds();
        }

        /// <summary>
        /// マテリアルに対してステンシルIDを設定していく。
        /// 設定後にIDをカウントアップし、最大値に到達したら最初の値に戻す。
        /// </summary>
        private void ChangeMaskIds()
        {
            // Depends on the lists filled by Set and saved with the object; this method gathers no
            // renderers itself.
            foreach (var renderer in particleSystemRendererList)
            {
                // This writes the renderer's own material instance, so each instance keeps its own ID.
                renderer.material.SetFloat("_MaskLayer", (float)maskId);
            }

            foreach (var renderer in spriteRendererList)
            {
                renderer.material.SetFloat("_MaskLayer", (float)maskId);
            }

            if (maskId < MAX_STENCIL_ID)
                maskId++;
            else
                maskId = 1; // 仕様最大値を超えたら最初からやり直す
        }
    }
}
