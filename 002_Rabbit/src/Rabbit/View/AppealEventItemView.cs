/*
 * Shows one appeal event item's count and plays a shot effect in which copies of a homing bullet
 * fly from the item icon to a target while the count steps down. ShootItemEffect stores the target
 * and actions, then either fires the animator trigger and leaves AnimEventShoot to be called
 * later, or calls AnimEventShoot at once. The coroutine spawns at most twenty bullets and updates
 * the count as each one leaves. Every bullet but the last is given the mid action through
 * InitMoving, and the last is given EndEffect, which runs the end action once.
 */
using System;
using UnityEngine;
using System.Collections;

namespace Rabbit.View
{
    /// <summary>
    /// アピールイベントのアイテム
    /// </summary>
    public class AppealEventItemView : EventItem
    {
        #region serializable
        [SerializeField] CountUpLabel _lblCountUp = null;

        [Header("Homing Bullet")]
        [SerializeField] HomingBullet _itemBullet  = null; 
        [SerializeField] Animator _animator        = null;
        #endregion
        
        //アイテム所有数
        private int _userItemCount;
        private Transform _trTargetObj;
        //動作中
        private bool _isAction;
        //消費アニメション中動作用
        private Action _midAction;
        //終了アニメション動作用
        private Action _endAction;
        private int _itemLblValue;

        #region animation
        [SerializeField] string _strItemShootTrigger = "shoot";
        #endregion

        //アニメション時の動作差異用
        private int _shootItemCount = 10;
        private int _maxItemCount = 20;
        private float _waitInterval = 0.05f;
        private float _waitLastInterval = 0.5f;
        

        /// <summary>
        /// 開始設定
        /// </summary>
        /// <param name="startValue">開始値</param> 
        public void Init(int startValue)
        {
            // Both ends of the count-up equal startValue and it is skipped, so the label shows the
            // value at once. _itemLblValue remembers the shown value for the next count-down.
            _lblCountUp.InitCountUp(startValue, startValue, null);
            _itemLblValue = startValue;
            _lblCountUp.SkipCountUp();
        }

        /// <summary>
        /// アイテムラベル数減少演出
        /// </summary>
        void StartCountDownLabel()
        {
            // Reads the count already held in Cache.user, animates the label from its shown value
            // down to that count, then records it as shown.
            var endValue = Cache.user.eventItemHaving[ItemID].itemCount;
            _userItemCount = endValue;
            _lblCountUp.InitCountUp(_itemLblValue, endValue, () => _itemLblValue = endValue);
        }

        /// <summary>
        /// アイテム発射演出開始
        /// </summary>
        /// <param name="itemCount">個数</param>
        /// <param name="target">消費目標</param>
        /// <param name="midAction">消費アニメション中動作</param>
        /// <param name="endAction">終了アニメション動作</param>
        public void ShootItemEffect(int itemCount, Transform target, Action midAction, Action endAction = null)
        {
            if (_animator == null && _itemBullet == null)
            {
                EndEffect();
                return;
            }
            _shootItemCount = itemCount;
            _trTargetObj = target;
            _isAction = true;
            _midAction = midAction;
            _endAction = endAction;
            // With an animator, shooting waits for AnimEventShoot to be called from outside this
            // class; without one, it starts immediately.
            if (_animator != null)
            {
                _animator.SetTrigger(_strItemShootTrigger);
            }
            else if (_itemBullet != null)
            {
                AnimEventShoot();
            }
        }

        /// <summary>
        /// アニメションでの発射処理
        /// </summary>
        public void AnimEventShoot()
        {
            if (_shootItemCount > 0 && _itemBullet != null)
            {
                StartCoroutine(IEMakePrefabHomingBullet());
            }
            else
            {
                EndEffect();
            }
        }

        /// <summary>
        /// 描画差異による降るアイテム作成
        /// </summary>
        /// <returns></returns>
        private IEnumerator IEMakePrefabHomingBullet()
        {
            // Bullet count is capped at _maxItemCount and raised to at least one, and countRate is
            // how many items each bullet stands for. Example: 50 items give 20 bullets at a rate
            // of 2.5, and 6 items give 6 bullets at 1.0.
            var makeCount = _shootItemCount;
            if (makeCount > _maxItemCount)
            {
                makeCount = _maxItemCount;
            }
            if (makeCount == 0)
            {
                makeCount = 1;
            }

            var countRate = (float)_shootItemCount / makeCount;

            StartCountDownLabel();

            for (int i = 0; i < makeCount; ++i)
            {
                var bullet = MakeBulet();
                if (i >= makeCount - 1)
                {
                    // The last bullet is created first and held for _waitLastInterval before it
                    // moves. With 20 bullets, the loop takes 19 × 0.05 + 0.5 + 0.05 = 1.5 seconds.
                    yield return new WaitForSeconds(_waitLastInterval);
                    this.SetCount(_userItemCount);
                    bullet.InitMoving(_trTargetObj, EndEffect);
                }
                else
                {
                    // Counts down from the total before use. Example: with a stored count of 10
                    // and 50 shot, i=0 shows 60, i=1 shows 58, i=18 shows 15, and the last bullet
                    // shows 10.
                    var nowCount = (_userItemCount + _shootItemCount) - (int)(countRate * i);
                    this.SetCount(nowCount);
                    bullet.InitMoving(_trTargetObj, _midAction);
                }
                yield return new WaitForSeconds(_waitInterval);
            }

            yield return null;
        }

        /// <summary>
        /// 発射弾（ホーミング）を生成する
        /// </summary>
        /// <returns></returns>
        private HomingBullet MakeBulet()
        {
            // Each copy takes the template's parent and scale, starts at the item icon, and shows
            // the icon's texture when it has a texture component.
            var item = (HomingBullet)GameObject.Instantiate(_itemBullet);
            item.transform.parent = _itemBullet.transform.parent;
            item.transform.position = _icon.transform.position;
            item.transform.localScale = _itemBullet.transform.localScale;
            var bulletTexture = item.texture;
            if (bulletTexture != null)
            {
                bulletTexture.mainTexture = _icon.texture.mainTexture;
            }
            item.gameObject.SetActive(true);
            return item;
        }

        /// <summary>
        /// 演出終了
        /// </summary>
        private void EndEffect()
        {
            // Clearing _isAction keeps a second call from running the end action again.
            if (_isAction && _endAction != null)
            {
                _endAction();
                _isAction = false;
            }
        }
        
        /// <summary>
        /// アクション中
        /// </summary>
        public bool IsAction
        {
            get { return _isAction; }
        }
    }
}
