/*
 * Serves pages described by configuration. When no controller matches, the factory sends the
 * request to Load, which does five things in order: it checks that the session member may open the
 * page id, reads the model list for the virtual action from the controller's Mod.config, builds
 * and executes each model against the application's database, stores each model in ViewData, and
 * renders the matching view under the Areas folder. Config lookups are cached per file and action.
 * Route segments are checked before they become file paths.
 */
using System;
using Telnolor.Library.Common;
using Telnolor.Library.Data;
using Telnolor.Library.Data.Extends;
using Telnolor.Library.MVC.Configuration;
using Telnolor.Library.MVC.Models;
using System.Web;
using System.Web.Caching;
using System.Reflection;
using System.IO;
using System.Web.Routing;
using System.Web.Mvc;

namespace Telnolor.Library.MVC.ControllerFactory
{
    public class ConfigController : Controller
    {
        /// <summary>
        /// This is the application-wide ASP.NET cache, so a cached config is shared by every
        /// request.
        /// </summary>
        public Cache ConfigCache { get { return this.HttpContext.Cache; } }
        public Member MemberShip
        {
            get
            {
                // LogonFilter redirects when this session entry is missing, so Load reads it
                // without a null check.
                return (Member)Session["MemberShip"];
            }
            set
            {
                Session["MemberShip"] = value;
            }
        }

        public string AppName
        {
            // With no "application" route value the name falls back to "Platform", and that name
            // picks both the database and the Areas folder.
            get { return RouteData.Values["application"] == null ? "Platform" : RouteData.Values["application"].ToString(); }
        }
        public string ControllerName
        {
            get { return RouteData.Values["controller"].ToString(); }
        }
        public string VirtualAction
        {
            get { return RouteData.Values["virtualAction"].ToString(); }
        }

        public Database DataAccess
        {
            // Each read creates a new Database, and Load reads it once per model.
            get { return DatabaseFactory.CreateDatabase(AppName); }
        }

        [LogonFilter]
        public ActionResult Load(string id)
        {
            // A page that is not among the member's permissions is denied.
            if (!MemberShip.Pers.Exists(p => p.PKey == id))
            {
                return new HttpStatusCodeResult(403);
            }
            ViewBag.MainName = MemberShip.GetBlock(id);
            ViewBag.SubName = MemberShip.GetName(id);
            ViewBag.URL = this.Request.RawUrl;
            // This is null when Mod.config has no entry for the action, and the view is then
            // rendered without models.
            ViewElement config = LoadConfig(VirtualAction);
            if (config != null)
            {
                foreach (ModelElement me in config.Models)
                {
                    // Type names from the config are resolved only in the Models assembly and
                    // namespace; for example, Type "X" becomes Telnolor.Library.MVC.Models.X.
                    object obj = Assembly.Load("Telnolor.Library.MVC.Models").CreateInstance("Telnolor.Library.MVC.Models." + me.Type);
                    foreach (AttributeElement ae in me.Attributes)
                    {
                        AttributeReflecter.SetPropertyValue(obj, ae.Name, ae.Value);
                    }
                    (obj as IExecute).Execute(DataAccess);
                    // The view finds each executed model under the name given in the config.
                    ViewData[me.Name] = obj;
                }
            }

            return View(GetViewPath(AppName, ControllerName, VirtualAction));
        }


        /// <summary>
        /// 載入config
        /// </summary>
        private ViewElement LoadConfig(string actionName)
        {
            string path = GetConfigPath(AppName, ControllerName);
            // The key joins the file and the action, such as "...\Mod.config:List", so each action
            // of a controller is cached separately.
            string key = path + ":" + actionName;
            //確認有無cache settings
            if (ConfigCache[key] == null)
            {
                // The dependency removes the entry when Mod.config changes, and it is disposed
                // when nothing is cached so it does not stay open.
                CacheDependency FileD = new CacheDependency(path);
                ViewElement ve = ConfigurationManager.GetViewConfig(path, actionName);
                if (ve != null)
                {
                    // The entry expires 60 seconds after it is added, with no sliding window.
                    ConfigCache.Add(key, ve, FileD, DateTime.Now.AddSeconds(60.0), TimeSpan.Zero, CacheItemPriority.Normal, null);
                }
                else
                {
                    FileD.Dispose();
                }
            }
            return (ViewElement)ConfigCache[key];
        }

        /// <summary>
        /// 組出view的路徑
        /// </summary>
        private string GetViewPath(string applicationName, string controllerName, string actionName)
        {
            EnsurePathSegment(applicationName);
            EnsurePathSegment(controllerName);
            EnsurePathSegment(actionName);
            string pathFormat = "~/Areas/{0}/Views/{1}/{2}.cshtml";
            return string.Format(pathFormat, applicationName, controllerName, actionName);
        }

        private string GetConfigPath(string applicationName, string controllerName)
        {
            EnsurePathSegment(applicationName);
            EnsurePathSegment(controllerName);
            string pathFormat = "~/Areas/{0}/Views/{1}/Mod.config";
            return Request.MapPath(string.Format(pathFormat, applicationName, controllerName));
        }

        private static void EnsurePathSegment(string name)
        {
            // Path.GetInvalidFileNameChars contains '/' and '\', so a segment such as "../x" or
            // "a/b" is refused and the request ends with 404.
            if (string.IsNullOrEmpty(name) || name == "." || name == ".." || name.IndexOfAny(Path.GetInvalidFileNameChars()) >= 0)
            {
                throw new HttpException(404, "Not Found");
            }
        }
    }
}
