/*
 * Base class for build dialogs. Subclasses fill themselves from a node path in Configure, and
 * every way of closing ends in Dismiss with a BuildResult. The back button and the close button
 * both report None; subclasses report a built or upgraded result.
 */
using alsanor.spiritbubbles.foundation;

namespace alsanor.spiritbubbles.city
{
    public abstract class BaseBuildDialogRoot : AnimatedUnfoldingModalSceneRoot<BaseBuildDialogRoot.BuildResult>
    {
        public abstract void Configure(NodePath nodePath);

        protected override bool HandleBackButton()
        {
            Dismiss(BuildResult.None());
            return true;
        }

        protected void HandleCloseButtonClicked()
        {
            Dismiss(BuildResult.None());
        }

        public class BuildResult
        {
            public enum BuildResultType
            {
                None, WasBuilt, WasUpgraded
            }

            public BuildResultType buildResultType;

            public int netCoins;
            public ResourceCollection netResources = new ResourceCollection();

            /// <summary>
            /// Private, so results come only from the None, Built and Upgraded factories.
            /// </summary>
            private BuildResult()
            {
            }

            public static BuildResult None()
            {
                return new BuildResult
                {
                    buildResultType = BuildResultType.None, 
                };
            }

            /// <summary>
            /// The result fills its own new collection through AddResourceCollection instead of
            /// holding the caller's reference. None and Upgraded leave netCoins at 0 and
            /// netResources empty.
            /// </summary>
            public static BuildResult Built(int netCoins, ResourceCollection netResources)
            {
                var result = new BuildResult
                {
                    buildResultType = BuildResultType.WasBuilt,
                    netCoins = netCoins
                };
                result.netResources.AddResourceCollection(netResources);

                return result;
            }

            public static BuildResult Upgraded()
            {
                return new BuildResult
                {
                    buildResultType = BuildResultType.WasUpgraded,
                };
            }
        }
    }
}
