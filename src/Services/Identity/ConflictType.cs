/*
 * Three identity conflict kinds, each pairing an old side with a new side.
 */
namespace Alsanor.Services.Identity
{
    public enum ConflictType
    {
        OldIdStateVsNewIdState,
        OldIdStateVsNewId,
        OldStateVsNewIdState
    }
}
