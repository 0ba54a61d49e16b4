/*
 * An EventArgs carrying a single EVENT_BUTTON_TYPE, fixed at construction and exposed read-only
 * through Type.
 */
using UnityEngine;

namespace Rabbit.Data
{
    public class EventButtonEventArgs : System.EventArgs
    {
        private EVENT_BUTTON_TYPE _type;
        public EventButtonEventArgs(EVENT_BUTTON_TYPE type)
        {
            _type = type;
        }

        public EVENT_BUTTON_TYPE Type
        {
            get { return this._type; }
        }
    }
}
