using System;
using System.Collections.Generic;
using System.Linq;
using System.Xml.Linq;
using System.Xml.XPath;

namespace Sellaza.Welletro.DocumentHandler.Helper
{
    /// <summary>
    /// <see cref="XmlTextHelper"/> provides basic Xml manipulation functions.
    /// </summary>
    internal static class XmlTextHelper
    {
        /// <summary>
        /// Returns an XML element's value.
        /// </summary>
        /// <param name="xml">The source.</param>
        /// <param name="tree">The tree, as one string. Leave string empty for the root element.</param>
        /// <param name="attribute">Return the value of the given attribute instead of the element value.</param>
        /// <param name="defaultReturnValue">Default return value, that will be returned if the element was not found.</param>
        /// <returns>Returns a string with the element's value or attribute.</returns>
        public static string GetXmlValue(string xml, string tree = "", string attribute = "", string defaultReturnValue = "")
        {
            try
            {
                if (string.IsNullOrEmpty(xml))
                {
                    return defaultReturnValue;
                }
                 
                XElement xElem = XElement.Parse(xml);
                
                return XmlTextHelper.GetXmlValue(xElem, tree, attribute, defaultReturnValue);
            }
            catch (Exception)
            {
                return defaultReturnValue;
            }
        }

        /// <summary>
        /// Returns an XML element's value.
        /// </summary>
        /// <param name="element">The sourceElement</param>
        /// <param name="tree">The tree, as one string. Leave string empty for the root element.</param>
        /// <param name="attribute">Return the value of the given attribute instead of the element value.</param>
        /// <param name="defaultReturnValue">Default return value, that will be returned if the element was not found.</param>
        /// <returns>Returns a string with the element's value or attribute.</returns>
        public static string GetXmlValue(this XElement element, string tree = "", string attribute = "", string defaultReturnValue = "")
        {
            try
            {
                if (element == null)
                {
                    return defaultReturnValue;
                }

                if (string.IsNullOrEmpty(tree))
                {
                    if (string.IsNullOrEmpty(attribute))
                    {
                        // Value concatenates all descendant text, not only the element's own text.
                        return element.Value;
                    }
                    else
                    {
                        XAttribute xAttr = element.Attribute(attribute);
                        if (xAttr != null)
                        {
                            return xAttr.Value;
                        }
                        else
                        {
                            return defaultReturnValue;
                        }
                    }
                }
                else
                {
                    // Only the first node matching tree is used.
                    XElement xElem = element.XPathSelectElement(tree);
                    if (xElem == null)
                    {
                        return defaultReturnValue;
                    }

                    if (string.IsNullOrEmpty(attribute))
                    {
                        return xElem.Value;
                    }
                    else
                    {
                        XAttribute xAttr = xElem.Attribute(attribute);
                        if (xAttr != null)
                        {
                            return xAttr.Value;
                        }
                        else
                        {
                            return defaultReturnValue;
                        }
                    }
                }
            }
            catch (Exception)
            {
                return defaultReturnValue;
            }
        }

        /// <summary>
        /// Returns an XML element's value.
        /// </summary>
        /// <param name="xml">The source.</param>
        /// <param name="tree">The tree, as one string. Leave string empty for the root element.</param>
        /// <returns>Returns an <see cref="XElement"/> with the elements you searched for.</returns>
        public static XElement GetXElement(string xml, string tree)
        {
            try
            {
                if (string.IsNullOrEmpty(xml))
                {
                    return null;
                }

                XElement xElem = XElement.Parse(xml);

                return XmlTextHelper.GetXElement(xElem, tree);
            }
            catch (Exception)
            {
                return null;
            }
        }

        /// <summary>
        /// Returns an XML element's values.
        /// </summary>
        /// <param name="xml">The source.</param>
        /// <param name="tree">The tree, as one string. Leave string empty for the root element.</param>
        /// <returns>Returns a <see cref="List{T}"/> of strings with the values you searched for.</returns>
        public static List<string> GetXmlValues(string xml, string tree)
        {
            try
            {
                if (string.IsNullOrEmpty(xml))
                {
                    return null;
                }

                XElement xElem = XElement.Parse(xml);

                return XmlTextHelper.GetXmlValues(xElem, tree);
            }
            catch (Exception)
            {
                return null;
            }
        }

        /// <summary>
        /// Returns an XML element's values.
        /// </summary>
        /// <param name="element">The sourceElement</param>
        /// <param name="tree">The tree, as one string. Leave string empty for the root element.</param>
        /// <returns>Returns a <see cref="List{T}"/> of strings with the values you searched for.</returns>
        public static List<string> GetXmlValues(this XElement element, string tree)
        {
            try
            {
                if (element == null)
                {
                    return null;
                }

                List<string> result = new List<string>();

                // Collects the text of every element matching tree, in document order.
                element.XPathSelectElements(tree).ToList().ForEach(x => result.Add(x.Value));

                return result;
            }
            catch (Exception)
            {
                return null;
            }
        }

        /// <summary>
        /// Returns the value of the first descendant with the given name.
        /// </summary>
        /// <param name="xml">The source.</param>
        /// <param name="descendant">The tag name, as one string.</param>
        /// <param name="defaultReturnValue">Default return value, that will be returned if the element was not found.</param>
        /// <returns>Returns a string with the element's value.</returns>
        public static string GetXmlValueByDesc(string xml, string descendant, string defaultReturnValue = "")
        {
            try
            {
                if (string.IsNullOrEmpty(xml))
                {
                    return defaultReturnValue;
                }

                XElement xElem = XElement.Parse(xml);

                // A missing descendant makes FirstOrDefault return null; the resulting exception
                // is caught and defaultReturnValue returned.
                return xElem.Descendants(descendant).FirstOrDefault().Value;
            }
            catch (Exception)
            {
                return defaultReturnValue;
            }
        }

        /// <summary>
        /// Returns an XML element.
        /// </summary>
        /// <param name="element">The sourceElement</param>
        /// <param name="tree">The tree, as one string. Leave string empty for the root element.</param>
        /// <returns>Returns an XML <see cref="XElement"/>.</returns>
        public static XElement GetXElement(this XElement element, string tree)
        {
            try
            {
                return element.XPathSelectElement(tree);
            }
            catch (Exception)
            {
                return null;
            }
        }

        /// <summary>
        /// Returns XML elements.
        /// </summary>
        /// <param name="xml">The source.</param>
        /// <param name="tree">The tree, as one string. Leave string empty for the root element.</param>
        /// <returns>Returns a <see cref="List{T}"/> with the elements you searched for.</returns>
        public static List<XElement> GetXElements(string xml, string tree)
        {
            try
            {
                if (string.IsNullOrEmpty(xml))
                {
                    return null;
                }

                XElement xElem = XElement.Parse(xml);

                return XmlTextHelper.GetXElements(xElem, tree);
            }
            catch (Exception)
            {
                return null;
            }
        }

        /// <summary>
        /// Returns XML elements.
        /// </summary>
        /// <param name="element">The sourceElement</param>
        /// <param name="tree">The tree, as one string. Leave string empty for the root element.</param>
        /// <returns>Returns a <see cref="List{T}"/> with the elements you searched for.</returns>
        public static List<XElement> GetXElements(this XElement element, string tree)
        {
            try
            {
                // No match returns null rather than an empty list, so callers must check for null.
                var elements = element.XPathSelectElements(tree);
                if (elements != null && elements.Any())
                {
                    return elements.ToList();
                }

                return null;
            }
            catch (Exception)
            {
                return null;
            }
        }

        /// <summary>
        /// Gets an XML element by its local name, disregarding the namespace.
        /// </summary>
        /// <param name="element"><see cref="XElement"/> object to search in.</param>
        /// <param name="name">Name to search for.</param>
        /// <returns>An Element with the specified name, or null if no element could be found.</returns>
        public static XElement GetXElementByLocalName(this XElement element, string name)
        {
            if (element == null)
            {
                return null;
            }
            try
            {
                // Only direct children are searched, unlike GetXElementsByLocalName which searches
                // all descendants.
                return element.Elements().Where(x => x.Name.LocalName == name).FirstOrDefault();
            }
            catch (Exception)
            {
                return null;
            }
        }

        /// <summary>
        /// Gets XML elements by their local name, disregarding the namespace.
        /// </summary>
        /// <param name="element"><see cref="XElement"/> object to search in.</param>
        /// <param name="name">Name to search for.</param>
        /// <returns>A list with the elements found or null if no element could be found.</returns>
        public static List<XElement> GetXElementsByLocalName(this XElement element, string name)
        {
            if (element == null)
            {
                return null;
            }
            try
            {
                // Searches all descendants; no match returns an empty list, null only for a null
                // element or a failure.
                return element.Descendants().Where(x => x.Name.LocalName == name).ToList();
            }
            catch (Exception)
            {
                return null;
            }
        }

        /// <summary>
        /// Removes all namespaces from a <see cref="XDocument"/>.
        /// </summary>
        /// <param name="xdoc"><see cref="XDocument"/> to remove namespaces from.</param>
        /// <returns><see cref="XDocument"/> without namespaces.</returns>
        public static XDocument RemoveNamespace(this XDocument xdoc)
        { 
            foreach (XElement e in xdoc.Root.DescendantsAndSelf())
            {
                if (e.Name.Namespace != XNamespace.None)
                {
                    e.Name = XNamespace.None.GetName(e.Name.LocalName);
                }
                if (e.Attributes().Where(a => a.IsNamespaceDeclaration || a.Name.Namespace != XNamespace.None).Any())
                {
                    // Namespace declarations are dropped; prefixed attributes keep their local
                    // name and value. If two attributes end up with the same local name,
                    // ReplaceAttributes throws.
                    e.ReplaceAttributes(e.Attributes().Select(a => a.IsNamespaceDeclaration ? null : a.Name.Namespace != XNamespace.None ? new XAttribute(XNamespace.None.GetName(a.Name.LocalName), a.Value) : a));
                }
            }
            return (xdoc);
        }
    }
}
