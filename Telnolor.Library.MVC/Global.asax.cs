/*
 * At startup, wires up routing, filters and controller creation, and installs
 * ConfigControllerFactory so MVC builds controllers through it.
 */
using System.Web;
using System.Web.Mvc;
using System.Web.Routing;
using System.Web.Http;
using Telnolor.Library.MVC.ControllerFactory;

namespace Telnolor.Library.MVC
{
    public class MvcApplication : System.Web.HttpApplication
    {
        protected void Application_Start()
        {
            // Area routes are added first, so Platform and App1 URLs match before the generic root
            // routes.
            AreaRegistration.RegisterAllAreas();
            WebApiConfig.Register(GlobalConfiguration.Configuration);

            FilterConfig.RegisterGlobalFilters(GlobalFilters.Filters);
            RouteConfig.RegisterRoutes(RouteTable.Routes);

            ControllerBuilder.Current.SetControllerFactory(new ConfigControllerFactory());
        }	
    }
}
