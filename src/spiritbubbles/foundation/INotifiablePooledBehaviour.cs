/*
 * Pooled behaviour that exposes an OnSpawned hook.
 */
namespace alsanor.spiritbubbles.foundation
{
    public interface INotifiablePooledBehaviour
    {
        void OnSpawned();
    }
}
