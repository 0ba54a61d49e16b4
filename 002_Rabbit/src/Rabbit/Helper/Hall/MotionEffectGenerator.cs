/*
 * Instantiates the avatar effect prefab that AvatarCache holds for the given resource id and
 * returns its IdolEffector component. Id zero returns null and creates nothing.
 */
using Rabbit.Hall;
using UnityEngine;

namespace Rabbit.Helper.Hall {
    public class MotionEffectGenerator : MonoBehaviour {

        public IdolEffector Generate(int effectResourceId)
        {
            if (effectResourceId == 0) {
                return null;
            }
            var motionEffect = Instantiate(AvatarCache.GetInstance().GetAvatarEffect<GameObject>(effectResourceId));
            var hoge = motionEffect.GetComponent<IdolEffector>();
            return hoge;

        }
    }
}
