/*
 * Exposes reactive button states and a stored sp value for the grid-open buttons. Initialize turns
 * the item and sp buttons on, turns the combined button off and publishes sp. UpdateSp replaces
 * the stored value and republishes it.
 */
using static Rabbit.Data.RabbitNote.Defines;
using UniRx;
using UnityEngine;

namespace Rabbit.Model.RabbitNote.Map
{
    public class GridOpenButtonModel : IGridOpenButtonModel
    {
        private int sp;
        private ReactiveProperty<bool> _activateItemOpenButton 
            = new ReactiveProperty<bool>();
        private ReactiveProperty<bool> _activateSpOpenButton 
            = new ReactiveProperty<bool>();
        private ReactiveProperty<bool> _activateItemAndSpOpenButton 
            = new ReactiveProperty<bool>();
        private ReactiveProperty<int> _sp
            = new ReactiveProperty<int>();

        /// <summary>
        /// Only sp is kept, and the reactive properties stay at their defaults until Initialize.
        /// </summary>
        public GridOpenButtonModel(GridStatus status, int sp, bool isOpenEvent)
        {
            this.sp = sp;
        }

        public ReactiveProperty<bool> ActivateItemOpenButton => _activateItemOpenButton;
        
        public ReactiveProperty<bool> ActivateSpOpenButton => _activateSpOpenButton;
        
        public ReactiveProperty<bool> ActivateItemAndSpOpenButton => _activateItemAndSpOpenButton;
        
        public ReactiveProperty<int> Sp => _sp;

        /// <summary>
        /// Must run before the view reads Sp, since the constructor does not push the value into
        /// the property.
        /// </summary>
        public void Initialize()
        {
            _activateItemOpenButton.Value = true;
            _activateSpOpenButton.Value = true;
            _activateItemAndSpOpenButton.Value = false;
            _sp.Value = sp;
        }

        public void UpdateSp(int sp)
        {
            this.sp = sp;
            _sp.Value = this.sp;
        }
    }
}
