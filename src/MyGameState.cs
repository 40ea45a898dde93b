/*
 * Carries a single storage device reference in one public field.
 */
namespace Chromatism
{
    public class MyGameState
    {
        public Microsoft.Xna.Framework.Storage.StorageDevice Device;
    }
}
