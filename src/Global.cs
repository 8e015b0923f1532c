using System;
using System.Xml;

namespace PuntoExe.Patterns.PXTools.Helper
{
	/// <summary>
	/// Reads the pattern's instance nodes and the general settings: names, descriptions, theme
	/// classes and the security of the Start event.
	/// </summary>
	public static class Global
	{
		public enum LabelType
		{
			Label,
			LabelData
		}

		public enum ObjType
		{
			ProcedureView,
			WorkWithView
		}

		public enum Platform
		{
			Web,
			Win
		}

		/// <summary>
		/// The attribute's value, or "" when the node has no such attribute.
		/// </summary>
		public static string AttributeValue(XmlNode node, string name)
		{
			XmlAttribute attribute = node.Attributes[name];
			return attribute == null ? string.Empty : attribute.Value;
		}

		public static string NodeName(XmlNode node)
		{
			return AttributeValue(node, "name");
		}

		public static string NodeDescription(XmlNode node)
		{
			return AttributeValue(node, "description");
		}

		/// <summary>
		/// Control name of the node's text block.
		/// </summary>
		public static string TextBlockName(XmlNode node)
		{
			return TextBlockName(node, LabelType.Label);
		}

		public static string TextBlockName(XmlNode node, LabelType type)
		{
			return "txt" + (type == LabelType.LabelData ? AttributeValue(node, "nameData") : NodeName(node));
		}

		public static string CategoryCellClass(XmlNode node, XmlNode layout)
		{
			return ThemeClass("categoryCellClass", "CategoryCell", node, layout);
		}

		public static string LabelCellClass(XmlNode node, XmlNode layout)
		{
			return ThemeClass("labelCellClass", "LabelCell", node, layout);
		}

		public static string LabelCellClass(XmlNode layout)
		{
			return LabelCellClass(null, layout);
		}

		public static string LabelClass(XmlNode node, XmlNode layout)
		{
			return LabelClass(node, null, layout);
		}

		public static string LabelClass(XmlNode layout)
		{
			return LabelClass(null, null, layout);
		}

		/// <summary>
		/// The class of a label's text: the label's own, then its owner's, then the layout's.
		/// Either label or owner may be null.
		/// </summary>
		public static string LabelClass(XmlNode label, XmlNode owner, XmlNode layout)
		{
			return ThemeClass("labelClass", "Label", label, owner, layout);
		}

		public static string LabelDataClass(XmlNode node, XmlNode layout)
		{
			return ThemeClass("labelDataClass", "LabelData", node, layout);
		}

		public static string AttributeCellClass(XmlNode node, XmlNode layout)
		{
			return ThemeClass("attributeCellClass", "AttributeCell", node, layout);
		}

		public static string AttributeCellClass(XmlNode layout)
		{
			return AttributeCellClass(null, layout);
		}

		/// <summary>
		/// Whether a row child after the first gets a label cell of its own: a label always does,
		/// a control when it has a description to write there, an action never.
		/// </summary>
		public static bool HasLabel(XmlNode node)
		{
			return node.Name == "label" || (node.Name != "action" && NodeDescription(node) != string.Empty);
		}

		/// <summary>
		/// The class that the first of nodes names in attribute, else the settings' theme class
		/// under key. Null nodes are skipped.
		/// </summary>
		internal static string ThemeClass(string attribute, string key, params XmlNode[] nodes)
		{
			foreach (XmlNode node in nodes)
				if (node != null && AttributeValue(node, attribute) != string.Empty)
					return AttributeValue(node, attribute);
			return GlobalConfigGeneral.Config.Value("Theme/" + key);
		}

		/// <summary>
		/// Whether the settings list this object type as needing the security check on Start.
		/// </summary>
		public static bool NeedSecurityOnStart(ObjType type)
		{
			string[] types = GlobalConfigGeneral.Config.Value("Security/NeedSecurityOnStart")
				.Split(new char[] { ' ', ',', '\t', '\r', '\n' }, StringSplitOptions.RemoveEmptyEntries);
			return Array.IndexOf(types, type.ToString()) >= 0;
		}

		/// <summary>
		/// Parameters passed to the check program between &amp;Pgmname and &amp;IsAuthorized; ""
		/// when none are configured.
		/// </summary>
		public static string SecurityParameters()
		{
			return GlobalConfigGeneral.Config.Value("Security/Parameters").Trim();
		}

		/// <summary>
		/// Name of the security program of that kind: "Check" or "NotAuthorized".
		/// </summary>
		public static string SecurityPgmName(string kind)
		{
			return GlobalConfigGeneral.Config.Value("Security/" + kind);
		}
	}
}
