// Stand-in for the XNA 3.1 SoundEffect.Play(float volume) overload, which returned the playing
// SoundEffectInstance; MonoGame (XNA 4's API) has no such overload.
namespace Microsoft.Xna.Framework.Audio
{
    public static class SoundEffectExtensions
    {
        /// <summary>Creates an instance of the sound, sets its volume, plays it and returns it.</summary>
        public static SoundEffectInstance Play(this SoundEffect sound, float volume)
        {
            SoundEffectInstance instance = sound.CreateInstance();
            instance.Volume = volume;
            instance.Play();
            return instance;
        }
    }
}
