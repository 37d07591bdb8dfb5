/*
 * Bucket name strings for user inventory and user progress.
 */
namespace alsanor.spiritbubbles.application
{
    public static class SbsBucketNames
    {
        public const string BUCKET_USER_INVENTORY = "user_inventory";
        public const string BUCKET_USER_PROGRESS = "user_progress";
    }
}
