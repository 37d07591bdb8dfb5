using alsanor.spiritbubbles.city.config;

namespace alsanor.spiritbubbles.city
{
	public static class LevelNodeNameHelper
	{
		/// <summary>
		/// Main-branch nodes show their level, for example "7". Side-branch nodes show the branch
		/// root's level, then their own level, for example "3-2".
		/// </summary>
		public static string GetNumber(NodePath nodePath, CityConfig cityConfig)
		{
			if (nodePath.branch == BranchConstants.MAIN_BRANCH)
			{
				return nodePath.level.ToString();
			}

			return $"{cityConfig.GetRootPathOfBranch(nodePath.branch).level}-{nodePath.level}";
		}
	}
}
