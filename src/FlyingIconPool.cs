/*
 * A pool of FlyingIcon components, built on the generic BehaviourPool with nothing added.
 */
using alsanor.spiritbubbles.foundation;

public class FlyingIconPool : BehaviourPool<FlyingIcon>
{
    
}
