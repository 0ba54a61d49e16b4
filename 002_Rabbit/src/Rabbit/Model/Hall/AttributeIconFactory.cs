/*
 * Builds one AttributeIconModel per entry in the Cache.mst.AvatarAttribute master table, carrying
 * its AttributeID and Name, in the table's enumeration order; AvatarItemDetailModel later filters
 * such a list per item.
 */
using System.Collections.Generic;

namespace Rabbit.Model.Hall
{
    public class AttributeIconFactory :  IAttributeIconFactory
    {
        public List<AttributeIconModel> Create()
        {
            var viewAttributeModels = new List<AttributeIconModel>();
            foreach (var mstAvatarAttribute in Cache.mst.AvatarAttribute)
            {
                viewAttributeModels.Add(new AttributeIconModel(mstAvatarAttribute.Value.AttributeID, mstAvatarAttribute.Value.Name));
            }
            return viewAttributeModels;
        }
    }
}
