/*
 * Turns an effect resource id into a live effect: id 0 means no effect and returns null, while any
 * other id clones the cached effect prefab and returns its IdolEffector component.
 */
using Rabbit.Helper.Hall;
using UnityEngine;

namespace Rabbit.Hall.Preview
{
    public class AvatarEffectFactory : MonoBehaviour, IAvatarEffectObjectFactory
    {
        public IdolEffector Create(int effectResourceId)
        {
            if (effectResourceId == 0)
            {
                return null;
            }
            
            var effect = Instantiate(AvatarCache.GetInstance().GetAvatarEffect<GameObject>(effectResourceId));
            var idolEffector = effect.GetComponent<IdolEffector>();
            return idolEffector;
        }
    }
}
