/*
 * Stops an action when the request has no "MemberShip" session entry: it empties the result and
 * redirects to the Platform overtime page, and otherwise the action runs as usual.
 */
using System.Web;
using System.Web.Mvc;

namespace Telnolor.Library.MVC.ControllerFactory
{
    public class LogonFilter : ActionFilterAttribute
    {
        public override void OnActionExecuting(ActionExecutingContext filterContext)
        {
            if (filterContext.HttpContext.Session["MemberShip"] == null)
            {
                filterContext.Result = new EmptyResult();
                filterContext.HttpContext.Response.Redirect("~/Platform/Home/Overtime");
            }
            else
            {
                base.OnActionExecuting(filterContext);
            }
        }
    }
}
