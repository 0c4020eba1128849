using System.Linq;
using System.Xml.Linq;

namespace navonline.core.Extensions
{
    public static class StripNamespaceExtension
    {
        /// <summary>
        /// Drops every namespace from the element names and the namespace declarations, so that
        /// elements can be found by their local name.
        /// </summary>
        public static XDocument StripNamespace(this XDocument doc)
        {
            foreach (XElement e in doc.Root.DescendantsAndSelf())
            {
                e.Name = e.Name.LocalName;
                e.Attributes().Where(a => a.IsNamespaceDeclaration || a.Name.Namespace != XNamespace.None).Remove();
            }
            return doc;
        }
    }
}
