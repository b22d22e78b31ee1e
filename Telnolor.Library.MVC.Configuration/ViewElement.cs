using System.Collections.Generic;

namespace Telnolor.Library.MVC.Configuration
{
    /// <summary>
    /// A page of Mod.config: &lt;view name="action"&gt; holding its models.
    /// </summary>
    public class ViewElement
    {
        public List<ModelElement> Models { get; } = new List<ModelElement>();
    }

    /// <summary>
    /// &lt;model name="ViewData key" type="class in Telnolor.Library.MVC.Models"&gt; holding its attributes.
    /// </summary>
    public class ModelElement
    {
        public string Name { get; set; }

        public string Type { get; set; }

        public List<AttributeElement> Attributes { get; } = new List<AttributeElement>();
    }

    /// <summary>
    /// &lt;attribute name="property" value="text" /&gt;
    /// </summary>
    public class AttributeElement
    {
        public string Name { get; set; }

        public string Value { get; set; }
    }
}
