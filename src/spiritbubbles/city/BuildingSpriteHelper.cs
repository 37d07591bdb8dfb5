/*
 * Returns the sprite currently drawn for a node's building in the city background, so dialogs show
 * the same art. The sprite is found through the scene's CityBackgroundRoot, using the branch name
 * and level.
 */
using UnityEngine;
using alsanor.spiritbubbles.city.config;
using alsanor.spiritbubbles.foundation;

namespace alsanor.spiritbubbles.city
{
    public static class BuildingSpriteHelper
    {
        public static Sprite GetSprite(NodePath nodePath, CityModel cityModel)
        {
            CityBackgroundRoot cityBackgroundRoot = SceneRoot.GetInstance<CityBackgroundRoot>();
            CityBranchRootConfig branchRootConfig = cityModel.GetBranchRootConfig(nodePath.branch);
            return cityBackgroundRoot.GetBuildingSetupBehaviour(branchRootConfig.branchName, nodePath.level).buildingRenderer.sprite;
        }
    }
}
