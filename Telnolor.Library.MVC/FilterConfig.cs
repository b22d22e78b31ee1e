/*
 * Registers HandleErrorAttribute for every action, so unhandled exceptions show the error view.
 */
using System.Web.Mvc;

namespace Telnolor.Library.MVC
{
    public class FilterConfig
    {
        public static void RegisterGlobalFilters(GlobalFilterCollection filters)
        {
            filters.Add(new HandleErrorAttribute());
        }
    }
}
