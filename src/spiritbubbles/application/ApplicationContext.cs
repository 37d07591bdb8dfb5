/*
 * Defines the application-level context. It supplies an ApplicationController and a
 * LivesController. After the base bindings it binds ApplicationSignals and UserDataModel as
 * cross-context singletons, so other contexts resolve the same two instances.
 */
using System.Collections.Generic;
using alsanor.spiritbubbles.city;
using alsanor.spiritbubbles.foundation;

namespace alsanor.spiritbubbles.application
{
    public class ApplicationContext : BaseControllerContext
    {
        public ApplicationContext(ContextView contextView) : base(contextView)
        {
        }

        protected override List<BaseController> CreateControllers()
        {
            var list = new List<BaseController>();
            list.Add(new ApplicationController());
            list.Add(new LivesController());
            return list;
        }

        protected override void mapBindings()
        {
            base.mapBindings();

            injectionBinder.Bind<ApplicationSignals>().ToSingleton().CrossContext();
            injectionBinder.Bind<UserDataModel>().ToSingleton().CrossContext();
        }
    }
}
