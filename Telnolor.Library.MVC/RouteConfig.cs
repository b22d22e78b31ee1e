/*
 * Defines the root-level MVC routes and keeps requests for .axd handlers out of MVC routing.
 */
using System.Web.Mvc;
using System.Web.Routing;

namespace Telnolor.Library.MVC
{
    public class RouteConfig
    {
        public static void RegisterRoutes(RouteCollection routes)
        {
            routes.IgnoreRoute("{resource}.axd/{*pathInfo}");

            // Repeats the Platform area's URL pattern, defaults and namespace at the root level.
            routes.MapRoute(
                "Defualt",
                "Platform/{controller}/{action}",
                new { controller = "Home", action = "Logon" },
                new string[] { "Telnolor.Library.MVC.Areas.Platform.Controllers" }
            );

            // Every segment is required and none has a default, so only four-segment URLs match.
            // For example, Sales/Order/Edit/5 sets application to Sales.
            routes.MapRoute(
                "Framework",
                "{application}/{controller}/{action}/{id}",
                new string[] { "Telnolor.Library.MVC.ControllerFactory" }
            );
        }
    }
}
