/*
 * Event argument carrying a single EVENT_AUTO_EVENT_TYPE, fixed at construction and exposed
 * read-only through Type.
 */
namespace Rabbit.Data
{
    public class AppealEventAutoEventArgs : System.EventArgs
    {
        private EVENT_AUTO_EVENT_TYPE _type;

        public AppealEventAutoEventArgs(EVENT_AUTO_EVENT_TYPE type)
        {
            _type = type;
        }

        public EVENT_AUTO_EVENT_TYPE Type
        {
            get { return _type; }
        }
    }
}
