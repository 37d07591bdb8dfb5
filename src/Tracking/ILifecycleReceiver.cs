/*
 * Unity-style lifecycle hooks; Update receives the elapsed time as a float.
 */
namespace Alsanor.Tracking
{
    public interface ILifeCycleReceiver
    {
        void Awake();
        void Start();
        void Update(float deltaTime);
        void OnApplicationPause(bool paused);
    }
}
