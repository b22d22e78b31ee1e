/*
 * Sets a public instance property on any object by name, matching the name without regard to case.
 */
using System;
using System.Reflection;
namespace Telnolor.Library.Common
{
    public sealed class AttributeReflecter
    {
        public static void SetPropertyValue(object obj, string attributeName, object attributeValue)
        {
            Type t = obj.GetType();
            PropertyInfo propertyInfo = t.GetProperty(attributeName, BindingFlags.IgnoreCase | BindingFlags.Public | BindingFlags.Instance);
            // Converts the value to the property's type first, so a string "5" can fill an int
            // property.
            attributeValue = Convert.ChangeType(attributeValue, propertyInfo.PropertyType);
            propertyInfo.SetValue(obj, attributeValue, null);
        }
    }
}
