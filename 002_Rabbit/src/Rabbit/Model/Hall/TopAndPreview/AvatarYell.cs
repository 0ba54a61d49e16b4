/*
 * Tracks a yell gauge that fills over time. The gauge is the stored base amount plus one unit per
 * MST_CONFING.ADD_YELL_SECOND seconds elapsed since the deliver date, and it counts as full once
 * it exceeds the pool value. The constructor computes the full flag once. StartExpUp then
 * recomputes the fill ratio and full flag every frame until StopExpUp or Unsubscribe. Reset swaps
 * in a new level, date and base amount after a collection, and the next frame picks them up.
 */
using System;
using UniRx;
using UnityEngine;

namespace Rabbit.Model.Hall.TopAndPreview
{
    /// <summary>
    /// おたけび応援画面描画データ
    /// </summary>
    public class AvatarYell : IAvatarYell
    {
        private int _lv;
        private readonly int _poolExp;
        private int _expTmpGauge;
        private DateTime _expDeriverDate;
        private readonly ReactiveProperty<bool> _expMax;
        private float _expPercent;
        private readonly CompositeDisposable _disposables = new CompositeDisposable();

        public AvatarYell(int lv, int poolExp, int expTmpGauge, DateTime expDeriverDate)
        {
            _lv = lv;
            _poolExp = poolExp;
            _expTmpGauge = expTmpGauge;
            _expDeriverDate = expDeriverDate;
            var now = AppDateTime.Now;
            var timeSpan = now - _expDeriverDate;
            // E.g. base 3, an interval of 60 s and 150 s elapsed give 2 whole steps, so tmp is 5;
            // with a pool of 5 the gauge is not full, because fullness needs strictly more.
            var genProcatch = (int)(timeSpan.TotalSeconds / MST_CONFING.ADD_YELL_SECOND);
            var tmp = _expTmpGauge + genProcatch;

            _expMax = new ReactiveProperty<bool>(_poolExp < tmp);
        }

        public IReadOnlyReactiveProperty<bool> ExpMax => _expMax;
        public int Lv => _lv;
        public int PoolExp => _poolExp;
        public float ExpPercent => _expPercent;

        /// <summary>
        /// おたけびひょうじをする
        /// </summary>
        public void StartExpUp()
        {
            // Clearing first stops repeated calls from stacking several per-frame subscriptions.
            _disposables.Clear();
            Observable.EveryUpdate().Subscribe(_ =>
            {
                var now = AppDateTime.Now;
                var timeSpan = now - _expDeriverDate;
                var genProcatch = (int)(timeSpan.TotalSeconds / MST_CONFING.ADD_YELL_SECOND);
                var tmp = _expTmpGauge + genProcatch;
                
                // パーセンテージ計算
                _expPercent = (float)tmp / _poolExp;
                
                // Max follows the current gauge each frame; StopExpUp also turns it
                // back off.
                _expMax.Value = _poolExp < tmp;
            }).AddTo(_disposables);
        }

        /// <summary>
        /// おたけび表示を止める
        /// </summary>
        public void StopExpUp()
        {
            _disposables.Clear();
            // Forces the full flag off even when the gauge is still over the pool.
            _expMax.Value = false;
        }

        /// <summary>
        /// おたけび回収をした時に更新する
        /// </summary>
        /// <param name="lv"></param>
        /// <param name="expDeriverDate"></param>
        /// <param name="expTmpGauge"></param>
        public void Reset(int lv, DateTime expDeriverDate, int expTmpGauge)
        {
            // Leaves _expMax and _expPercent untouched; they follow the new values on the next
            // frame only while StartExpUp is running.
            _lv = lv;
            _expDeriverDate = expDeriverDate;
            _expTmpGauge = expTmpGauge;
        }

        public void Unsubscribe()
        {
            _disposables.Clear();
        }
    }
}
