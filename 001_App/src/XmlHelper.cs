/*
 * Returns the HTML-decoded value of a node's named attribute, or an empty string when the node or
 * the attribute is missing.
 */
using System.Xml;
using System.Net;

internal static class XmlHelper {
    internal static string GetAttributeValue(XmlNode node, string attributeName) {
        if (node != null) {
            XmlAttribute attribute = node.Attributes[attributeName];
            if (attribute != null) {
                return WebUtility.HtmlDecode(attribute.Value);
            }
        }
        return string.Empty;
    }
}
