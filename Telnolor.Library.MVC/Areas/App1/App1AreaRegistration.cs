/*
 * Registers the App1 area so URLs shaped App1/controller/action/id reach its controllers, with
 * Index as the default action and id optional.
 */
using System.Web.Mvc;

namespace Telnolor.Library.MVC.Areas.App1 {
    public class App1AreaRegistration : AreaRegistration {
        public override string AreaName {
            get {
                return "App1";
            }
        }

        public override void RegisterArea(AreaRegistrationContext context) {
            // The controller segment has no default, so a bare App1 URL does not match this route.
            context.MapRoute(
                "App1_default",
                "App1/{controller}/{action}/{id}",
                new { action = "Index", id = UrlParameter.Optional }
            );
        }
    }
}
