/*
 * Creates an IdolEffector for the given effect resource id.
 */
using Rabbit.Helper.Hall;
using UnityEngine;

namespace Rabbit.Hall.Preview
{
    public interface IAvatarEffectObjectFactory
    {
        IdolEffector Create(int effectResourceId);
    }
}
