/*
 * Holds a read-only copy of one avatar attribute's ID and name, taken from a master attribute row
 * when an avatar detail panel is built.
 */
namespace Rabbit.Model.Hall.TopAndPreview
{
    public class AttributeData
    {
        private readonly int _attributeID;
        private readonly string _name;

        public AttributeData(MstAvatarAttribute mstAvatarAttribute)
        {
            _attributeID = mstAvatarAttribute.AttributeID;
            _name = mstAvatarAttribute.Name;
        }

        public int AttributeID { get { return _attributeID; } }

        public string Name { get { return _name; } }
    }
}
