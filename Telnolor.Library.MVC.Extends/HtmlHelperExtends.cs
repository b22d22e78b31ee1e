/*
 * Renders a shared grid partial view, and builds javascript: links that pass an encoded id to a
 * client function named in a string.
 */
using System;
using System.Web;
using System.Web.Mvc;
using System.Web.Mvc.Html;

namespace Telnolor.Library.MVC.Extends
{
    public static class HtmlHelperExtends
    {
        /// <summary>
        /// Each overload passes its arguments unchanged to the same partial view path.
        /// </summary>
        public static void RenderGridView(this HtmlHelper html, object model)
        {
            html.RenderPartial("~/Views/Component/_Partial_GridView.cshtml", model);
        }
        public static void RenderGridView(this HtmlHelper html, ViewDataDictionary viewData)
        {
            html.RenderPartial("~/Views/Component/_Partial_GridView.cshtml", viewData);
        } 
        public static void RenderGridView(this HtmlHelper html, object model, ViewDataDictionary viewData)
        {
            html.RenderPartial("~/Views/Component/_Partial_GridView.cshtml", model, viewData);
        }

        public static MvcHtmlString RenderGridAction(this HtmlHelper html, string id, string actionString)
        {
            string html_format = "<a href=\"javaScript:{0}('{1}');\">{2}</a>";
            // Text before the first '=', minus any '@', names the function, and the text after it,
            // up to any second '=', is the link text: "@edit=Edit" gives edit and Edit. Input with
            // no '=' throws.
            string jsAction = actionString.Split('=')[0].Replace("@", string.Empty);
            string text = actionString.Split('=')[1];

            // Encoding runs opposite to the browser's decoding order: HTML attribute, then the
            // javascript: URL, then the JavaScript string literal. A null id becomes empty.
            string encodedId = HttpUtility.HtmlAttributeEncode(Uri.EscapeDataString(HttpUtility.JavaScriptStringEncode(id ?? string.Empty)));
            string encodedText = HttpUtility.HtmlEncode(text);

            return new MvcHtmlString(string.Format(html_format, jsAction, encodedId, encodedText));
        }
    }
}
