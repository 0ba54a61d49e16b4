/*
 * Provides an IAvatarItemEffector whose every method returns without effect, usable wherever a
 * real effector is absent.
 */
namespace Rabbit.Helper.Hall
{
    public class NullAvatarItemEffector : IAvatarItemEffector
    {
        public void ResetShader()
        {
        }

        public void Play()
        {
        }

        public void Stop()
        {
        }

        public void Clear()
        {
        }

        public void SetDepth(int depth)
        {
        }

        public void SetFlip(bool flipX)
        {
        }

        public void SetTweener(bool active)
        {
        }
    }
}
