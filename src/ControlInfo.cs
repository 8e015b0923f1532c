using System.Collections.Generic;
using System.Xml;
using Artech.Architecture.Common.Objects;
using Artech.Genexus.Common.Helpers;

namespace PuntoExe.Patterns.PXTools.Helper
{
	/// <summary>
	/// Controls for attribute and variable nodes, in the form or as grid columns. A control's
	/// class is the node's attributeClass, then the layout's, then the settings' Attribute theme.
	/// </summary>
	public class ControlInfo
	{
		public static string AttributeInWebpanel(XmlNode node, XmlNode layout, KBModel model)
		{
			return WebForm.Attribute(Global.NodeName(node), ControlClass(node, layout), null, Properties(node));
		}

		public static string VariableInWebpanel(XmlNode node, XmlNode layout, KBModel model)
		{
			return WebForm.Variable(Global.NodeName(node), ControlClass(node, layout), null, Properties(node));
		}

		public static string AttributeInWebpanelGrid(XmlNode node, KBModel model)
		{
			return WebForm.Attribute(Global.NodeName(node), ControlClass(node, null), null, ColumnProperties(node));
		}

		/// <summary>
		/// A variable column carries the type that the level declares for it.
		/// </summary>
		public static string VariableInWebpanelGrid(XmlNode node, ObjectVariables vars)
		{
			Dictionary<string, object> properties = ColumnProperties(node);
			string type = vars.TypeOf(Global.NodeName(node));
			if (type != string.Empty)
				properties["DataType"] = type;
			return WebForm.Variable(Global.NodeName(node), ControlClass(node, null), null, properties);
		}

		private static string ControlClass(XmlNode node, XmlNode layout)
		{
			return Global.ThemeClass("attributeClass", "Attribute", node, layout);
		}

		private static Dictionary<string, object> Properties(XmlNode node)
		{
			Dictionary<string, object> properties = new Dictionary<string, object>();
			if (Global.AttributeValue(node, "controlType") != string.Empty)
				properties["ControlType"] = Global.AttributeValue(node, "controlType");
			return properties;
		}

		/// <summary>
		/// A grid column is titled with the node's description.
		/// </summary>
		private static Dictionary<string, object> ColumnProperties(XmlNode node)
		{
			Dictionary<string, object> properties = Properties(node);
			properties["Title"] = Global.NodeDescription(node);
			return properties;
		}
	}
}
