using System;
using System.Web.Mvc;
using System.Web.Routing;

namespace Telnolor.Library.MVC.ControllerFactory
{
    public class ConfigControllerFactory : DefaultControllerFactory
    {

		// Set Controller & action to Mvc convention style, since url mapping will be hack
		protected override IController GetControllerInstance(RequestContext requestContext, Type controllerType)
		{
			// Assume the Controller Type is null, assign to ConfigController.class and map the input parms
			if (controllerType == null)
			{
				controllerType = typeof(ConfigController);
				// Keeps the requested action name as virtualAction before action is replaced,
				// because the config and view lookups need it.
				requestContext.RouteData.Values.Add("virtualAction", requestContext.RouteData.Values["action"]);
				// Every unmatched controller runs Load, so this sends it through the logon filter.
				requestContext.RouteData.Values["action"] = "Load";
			}
			return base.GetControllerInstance(requestContext, controllerType);
		}

    }
}
