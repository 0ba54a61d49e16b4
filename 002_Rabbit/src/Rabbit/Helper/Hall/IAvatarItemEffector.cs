/*
 * Controls an avatar item's effect playback along with its rendering depth, flip, shader and tween
 * state.
 */
namespace Rabbit.Helper.Hall
{
    using UnityEngine;

    public interface IAvatarItemEffector
    {
        void ResetShader();

        void Play();

        void Stop();

        void Clear();

        void SetDepth(int depth);

        void SetFlip(bool flipX);

        void SetTweener(bool active);
    }
}
