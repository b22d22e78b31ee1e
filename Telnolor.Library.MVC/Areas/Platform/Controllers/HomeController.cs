/*
 * Handles sign-in and sign-out for the Platform area, using the DataAccess and MemberShip members
 * inherited from ConfigController. A posted user name and MD5-hashed password are checked against
 * the data store, and on success the member record goes into MemberShip. MainFrame and Welcome
 * carry LogonFilter. MainFrame reloads the member by name before rendering it, and Logoff clears
 * MemberShip before returning to the logon page.
 */
using System.Web;
using System.Web.Mvc;
using System.Security.Cryptography;
using Telnolor.Library.Data.Extends;
using Telnolor.Library.MVC.ControllerFactory;
using Telnolor.Library.Common;

namespace Telnolor.Library.MVC.Areas.Platform.Controllers
{
    public class HomeController : ConfigController
    {
        public ActionResult Logon()
        {
            return View();
        }

        [HttpPost]
        public ActionResult LogOn(string userName, string passWord)
        {
            // The password is hashed with the same call for the check and for the logon, so both
            // look up the same stored form.
            if (DataExtends.IsValid(this.DataAccess, userName, MD5Encrypt.Encrypt(passWord)))
            {
                this.MemberShip = DataExtends.MemberLogOn(this.DataAccess, userName, MD5Encrypt.Encrypt(passWord));

                return Redirect("~/Platform/Home/MainFrame");
            }
            else
            {
                ViewBag.Error = "用户名或密码错误,请重新尝试登录.";

                // A failed logon re-renders the form with the message in ViewBag.Error.
                return View();
            }
        }

        [LogonFilter]
        public ActionResult Mainframe()
        {
            this.MemberShip = DataExtends.MemberFlush(this.DataAccess, this.MemberShip.Name);

            return View(this.MemberShip);
        }

        public ActionResult Overtime()
        {
            return View();
        }

        [LogonFilter]
        public ActionResult Welcome()
        {
            return View();
        }

        public ActionResult Logoff()
        {
            this.MemberShip = null;

            return Redirect("~/Platform/Home/Logon");
        }
    }
}
