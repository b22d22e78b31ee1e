/*
 * Serves the App1 area's home page by rendering the default Index view.
 */
using System.Web;
using System.Web.Mvc;

namespace Telnolor.Library.MVC.Areas.App1.Controllers {
    public class HomeController : Controller {
        public ActionResult Index() {
            return View();
        }
    }
}
