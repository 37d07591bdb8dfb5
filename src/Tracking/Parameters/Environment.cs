/*
 * Deployment environments; NotSet is -1, so default(Environment) is Release (0).
 */
namespace Alsanor.Tracking.Parameters
{
    public enum Environment
    {
        NotSet = -1,
        Release = 0,
        CI = 1,
        Staging = 2,
        Prototype = 3,
        AdHoc = 4
    }
}
