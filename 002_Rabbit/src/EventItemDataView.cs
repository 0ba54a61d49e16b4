/*
 * Shows how many of an event item the user holds and plays a gain effect. PompEffect fires an
 * animator trigger, or calls OnAnimPompEnd directly, and OnAnimPompEnd starts a coroutine that
 * clones up to maxCount homing bullets from the icon toward targetPanel while the label counts
 * down to userItemCount. Bullet hits come back through OnHitBingoGrid, which runs midAction for
 * each hit and endAction once, on the last.
 */
using System;
using System.Collections;
using UnityEngine;


    public class EventItemDataView : ContentsBehaviour {

        public GameImageView imageView;
        public UILabel lblUserHaving;
        public string strFormatUserHaving = "{0:D3}";
        public Animator animator;
        public string strKeyTrrigerPomp = "pomp";
        System.Action midAction;
        System.Action endAction;
        public HomingBullet prefabHomingBullet;
        public Transform targetPanel;
        public int userItemCount = 0;
        int pompItemCount = 10;
        public float waitInterval = 0.05f;
        public float waitLastInterval = 0.5f;
        public int maxCount = 20;

        int makeCount = 0;
        int destroyedBulletCount = 0;

        bool isCallEndEffect = false;

        public void InitEvnetItemData(MstEventItemData itemData, UserEventItemData userData = null)
        {
            // Without user data the count keeps whatever userItemCount already held, which is 0 by
            // default or the Inspector value.
            if(userData != null)
            {
                userItemCount = userData.itemCount;
            }

            if (imageView != null)
            {
                imageView.LoadImageName(itemData.imageUrl, false);
            }
            SetCount(userItemCount);
        }

        public void SetCount(int Count)
        {
            UtilComponent.SetLabel(lblUserHaving, string.Format(strFormatUserHaving, Count));
        }

        public void PompEffect(int itemCount, Transform targetPanel, System.Action midAction, System.Action endAction)
        {
            this.pompItemCount = itemCount;
            this.targetPanel = targetPanel;
            this.midAction = midAction;
            this.endAction = endAction;
            this.isCallEndEffect = false;
            this.destroyedBulletCount = 0;

            if (animator == null && prefabHomingBullet == null)
            {
                EndEffect();
                return;
            }

            // When an animator exists only the trigger is set here, and the bullets start only
            // when OnAnimPompEnd is called from elsewhere after the pomp animation.
            if (animator != null)
            {
                animator.SetTrigger(strKeyTrrigerPomp);
            }
            else if (prefabHomingBullet != null)
            {
                OnAnimPompEnd();
            }
        }

        /// <summary>
        /// ポンプアニメ終了
        /// </summary>
        public void OnAnimPompEnd() {
            if (pompItemCount > 0 && prefabHomingBullet != null)
            {
                StartCoroutine(IEMakePrefabHomingBullet());
            }
            else
            {
                EndEffect();
            }
        }

        /// <summary>
        /// 弾複製
        /// </summary>
        IEnumerator IEMakePrefabHomingBullet() {
            // Bullets are capped at maxCount and raised to at least 1, so large gains still spawn
            // a bounded number and the divisor below is never zero.
            makeCount = pompItemCount;

            if (makeCount > maxCount)
            {
                makeCount = maxCount;
            }
            if (makeCount == 0)
            {
                makeCount = 1;
            }

            // Items stand behind each bullet; for example, 50 items with maxCount 20 gives
            // makeCount 20 and countRate 2.5.
            float countRate = (float)pompItemCount / (float)makeCount;

            for (int i = 0; i < makeCount; i++)
            {

                HomingBullet bullet = MakeBulet();

                // ラストのみ初期化
                if (i == makeCount - 1)
                {
                    // The final bullet waits waitLastInterval before its launch and then shows the
                    // plain userItemCount, so the label lands exactly on it even when truncating
                    // countRate left a remainder.
                    yield return new WaitForSeconds(this.waitLastInterval);
                    SetCount(this.userItemCount);
                }
                else
                {
                    // Counts down from the full total; with userItemCount 5, pompItemCount 50 and
                    // countRate 2.5, i = 3 gives (int)7.5 = 7, so the label shows 5 + 50 - 7 = 48.
                    int count = userItemCount + pompItemCount - (int)(countRate * i);
                    SetCount(count);
                }
                bullet.InitMoving(targetPanel, OnHitBingoGrid);

                yield return new WaitForSeconds(this.waitInterval);
            }

            yield return null;
        }

        void OnHitBingoGrid()
        {
            // destroyedBulletCount is reset by PompEffect, so each effect counts only its own
            // hits.
            destroyedBulletCount++;
            // Every hit but the last runs midAction, and the hit that brings the count up to
            // makeCount skips midAction and ends the effect.
            if (destroyedBulletCount < makeCount)
            {
                if (midAction != null)
                {
                    midAction();
                }
                return;
            }

            EndEffect();

        }

        /// <summary>
        /// 生成
        /// </summary>
        /// <returns></returns>
        private HomingBullet MakeBulet()
        {
            HomingBullet temp = Instantiate(prefabHomingBullet) as HomingBullet;
            // Reparenting keeps the world transform, so the prefab's local scale is reapplied
            // after the clone is placed at the icon's position.
            temp.transform.parent = prefabHomingBullet.transform.parent;
            temp.transform.position = imageView.transform.position;
            temp.transform.localScale = prefabHomingBullet.transform.localScale;
            UITexture texture = temp.texture;
            if ( texture != null)
            {
                texture.mainTexture = imageView.texture.mainTexture;
            }


            temp.gameObject.SetActive(true);

            return temp;
        }

        private void EndEffect()
        {
            if (!isCallEndEffect && endAction != null)
            {
                endAction();
                isCallEndEffect = true;
            }
        }
    }
