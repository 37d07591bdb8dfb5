/*
 * Creates and destroys bouncers, string bouncers and string bouncer connections; creation takes
 * value objects nested in BouncersEngine, while destruction takes the data objects.
 */
using UnityEngine;
using alsanor.spiritbubbles.foundation;

namespace alsanor.spiritbubbles.gameplay
{
    public interface IBouncersEngine : IBaseEngine
    {
        void CreateBouncer(BouncersEngine.CreateBouncerVO bouncer);
        void CreateStringBouncer(BouncersEngine.CreateStringBouncerVO bouncer);
        void CreateStringBouncerConnection(StringBouncerConnectionData stringBouncerConnection);
        void DestroyBouncer(BouncerData bouncerData);
        void DestroyStringBouncer(StringBouncerData stringBouncerData);
        void DestroyStringBouncerConnection(StringBouncerConnectionData stringBouncerConnectionData);
    }
}
