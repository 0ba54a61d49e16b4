/*
 * Pairs an EVENT_RESOURCE_TYPE with a path and exposes both read-only through the
 * IEventResourceData members. The fields are assigned only in the constructor, and the path is
 * stored without any check.
 */
using UnityEngine;

namespace Rabbit.Data
{
    public class EventResourceData : IEventResourceData
    {
        private EVENT_RESOURCE_TYPE _type;
        private string _path;

        public EventResourceData(EVENT_RESOURCE_TYPE type, string path)
        {
            this._type = type;
            this._path = path;
        }

        #region IEventResourceData

        public EVENT_RESOURCE_TYPE Type { get { return this._type; } }
        public string Path { get { return this._path; } }

        #endregion
    }
}
