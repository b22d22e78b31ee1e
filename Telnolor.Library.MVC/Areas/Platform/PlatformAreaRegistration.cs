/*
 * Registers the Platform area route Platform/controller/action, with Home and Logon as defaults
 * and no id segment. Controller lookup is pointed at the Platform controllers namespace, so its
 * HomeController is chosen over App1's.
 */
using System.Web.Mvc;

namespace Telnolor.Library.MVC.Areas.Platform
{
    public class PlatformAreaRegistration : AreaRegistration 
    {
        public override string AreaName 
        {
            get 
            {
                return "Platform";
            }
        }

        public override void RegisterArea(AreaRegistrationContext context) 
        {
            context.MapRoute(
                "Platform_default",
                "Platform/{controller}/{action}",
                new { controller = "Home", action = "Logon" },
                new string[] { "Telnolor.Library.MVC.Areas.Platform.Controllers" }
            );
        }
    }
}
