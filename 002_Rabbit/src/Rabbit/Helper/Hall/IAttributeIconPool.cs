/*
 * Pool that rents a Transform for an AttributeIconModel and takes it back through Return.
 */
namespace Rabbit.Helper.Hall
{
    using Rabbit.Model.Hall;
    using UnityEngine;

    public interface IAttributeIconPool
    {
        Transform Rent(AttributeIconModel attributeIconModel);

        void Return(Transform tr);
    }
}
