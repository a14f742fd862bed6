/*
 * Stores configuration sections and typed properties in one process-wide XML document, finding
 * children by tag and name attribute. A section built without an element finds its element lazily
 * through Element by its m_pUnk pointer and creates an empty one under the root on first use.
 * Sections returned by CreateSubsection and OpenSubsection wrap a child element directly.
 * WriteProperty saves each value as invariant text plus its assembly-qualified type name, and
 * ReadProperty converts the text back by the same rules.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Globalization;
using System.Xml;
using NordaRia.ApplicationServices;
namespace NordaRia.Windows
{
	// The section's data lives in an XML element: subsections are <Section name="..."> children,
	// properties are <Property name="..." type="..."> children holding the value as invariant text.
	// The host has no MSXML, so the element for a native node pointer is kept here for the process:
	// what a Save writes under a node, a later Load of the same node reads back.
	internal partial class XmlConfigurationSection
	{
		private const string SectionTag = "Section";
		private const string PropertyTag = "Property";
		/// <summary>
		/// Shared by every section, so every created element belongs to this one document and can
		/// be appended anywhere in it.
		/// </summary>
		private static readonly XmlDocument s_document = CreateDocument();
		private static readonly Dictionary<IntPtr, XmlElement> s_nodes = new Dictionary<IntPtr, XmlElement>();
		private XmlElement m_element;

		private XmlConfigurationSection(XmlElement element)
		{
			m_element = element;
		}

		private static XmlDocument CreateDocument()
		{
			XmlDocument document = new XmlDocument();
			document.AppendChild(document.CreateElement("Configuration"));
			return document;
		}

		private unsafe XmlElement Element
		{
			get
			{
				if (m_element == null)
				{
					// The lock guards the shared map; a miss leaves m_element null from the out
					// argument, then a new element is made and stored under the pointer.
					lock (s_nodes)
					{
						IntPtr key = new IntPtr(m_pUnk);
						if (!s_nodes.TryGetValue(key, out m_element))
						{
							m_element = s_document.CreateElement(SectionTag);
							s_document.DocumentElement.AppendChild(m_element);
							s_nodes[key] = m_element;
						}
					}
				}
				return m_element;
			}
		}

		/// <summary>
		/// Scans direct children only; the first element whose tag and name attribute both match
		/// wins, so later duplicates are never returned.
		/// </summary>
		private XmlElement FindChild(string tag, string name)
		{
			foreach (XmlNode node in Element.ChildNodes)
			{
				XmlElement child = node as XmlElement;
				if (child != null && child.Name == tag && child.GetAttribute("name") == name)
				{
					return child;
				}
			}
			return null;
		}

		public IConfigurationSection CreateSubsection(string name)
		{
			XmlElement child = FindChild(SectionTag, name);
			if (child == null)
			{
				child = s_document.CreateElement(SectionTag);
				child.SetAttribute("name", name);
				Element.AppendChild(child);
			}
			return new XmlConfigurationSection(child);
		}

		public IConfigurationSection OpenSubsection(string name)
		{
			XmlElement child = FindChild(SectionTag, name);
			return child != null ? new XmlConfigurationSection(child) : null;
		}

		public bool ContainsSubsection(string name)
		{
			return FindChild(SectionTag, name) != null;
		}

		public void DeleteSubsection(string name)
		{
			XmlElement child = FindChild(SectionTag, name);
			if (child != null)
			{
				Element.RemoveChild(child);
			}
		}

		public object ReadProperty(string name, object defaultValue)
		{
			XmlElement property = FindChild(PropertyTag, name);
			if (property == null)
			{
				return defaultValue;
			}
			if (property.GetAttribute("null") == "true")
			{
				return null;
			}
			// An unresolved type name gives null here instead of throwing; the default value's
			// type is the fallback, and with neither the raw text is returned.
			Type type = Type.GetType(property.GetAttribute("type"), false);
			if (type == null && defaultValue != null)
			{
				type = defaultValue.GetType();
			}
			if (type == null || type == typeof(string))
			{
				return property.InnerText;
			}
			if (type.IsEnum)
			{
				return Enum.Parse(type, property.InnerText);
			}
			// Types without IConvertible go through their TypeDescriptor converter, the same path
			// WriteProperty used to write them.
			if (!typeof(IConvertible).IsAssignableFrom(type))
			{
				return TypeDescriptor.GetConverter(type).ConvertFromInvariantString(property.InnerText);
			}
			return Convert.ChangeType(property.InnerText, type, CultureInfo.InvariantCulture);
		}

		public void WriteProperty(string name, object value)
		{
			XmlElement property = FindChild(PropertyTag, name);
			if (property == null)
			{
				property = s_document.CreateElement(PropertyTag);
				property.SetAttribute("name", name);
				Element.AppendChild(property);
			}
			// Both markers are cleared first, so switching a property between null and a value
			// leaves no stale attribute.
			property.RemoveAttribute("null");
			property.RemoveAttribute("type");
			if (value == null)
			{
				property.SetAttribute("null", "true");
				property.InnerText = string.Empty;
				return;
			}
			property.SetAttribute("type", value.GetType().AssemblyQualifiedName);
			property.InnerText = value is IConvertible ? Convert.ToString(value, CultureInfo.InvariantCulture)
				: TypeDescriptor.GetConverter(value).ConvertToInvariantString(value);
		}

		public bool Contains(string name)
		{
			return FindChild(PropertyTag, name) != null;
		}

		public void Delete(string name)
		{
			XmlElement property = FindChild(PropertyTag, name);
			if (property != null)
			{
				Element.RemoveChild(property);
			}
		}
	}
}
