/*
 * Reads a Mod.config XML file and turns the first root-level view element whose name attribute
 * equals the action name into a ViewElement, with its models and each model's attributes. The
 * explicit string casts give null for an absent attribute, so a missing name, type or value comes
 * through as null instead of throwing.
 */
using System.Linq;
using System.Xml.Linq;

namespace Telnolor.Library.MVC.Configuration
{
    public static class ConfigurationManager
    {
        /// <summary>
        /// The page of that action name in a Mod.config file, or null where the file has none.
        /// </summary>
        public static ViewElement GetViewConfig(string path, string actionName)
        {
            // The file is loaded again on every call, and the name match is an exact,
            // case-sensitive comparison.
            XElement view = XDocument.Load(path).Root.Elements("view").FirstOrDefault(v => (string)v.Attribute("name") == actionName);
            if (view == null)
            {
                return null;
            }
            ViewElement res = new ViewElement();
            foreach (XElement m in view.Elements("model"))
            {
                ModelElement me = new ModelElement { Name = (string)m.Attribute("name"), Type = (string)m.Attribute("type") };
                foreach (XElement a in m.Elements("attribute"))
                {
                    me.Attributes.Add(new AttributeElement { Name = (string)a.Attribute("name"), Value = (string)a.Attribute("value") });
                }
                res.Models.Add(me);
            }
            return res;
        }
    }
}
