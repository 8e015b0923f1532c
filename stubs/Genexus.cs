// Stand-in for the host IDE's SDK: part types, grid properties and the web form helpers. The
// helpers write plain markup built from their arguments; the host's own markup is not known here.
using System;
using System.Collections.Generic;
using System.Text;
using Artech.Genexus.Common.Properties;

namespace Artech.Genexus.Common
{
	public static class PartType
	{
		/// <summary>
		/// Type id of the WebForm part.
		/// </summary>
		public static readonly Guid WebForm = new Guid("d24a58ad-57ba-41b7-9e6e-eaca3543c778");
	}
}

namespace Artech.Genexus.Common.Properties
{
	public static class HTMLSFL
	{
		public enum BackColorStyle_Enum
		{
			Uniform
		}
	}
}

namespace Artech.Genexus.Common.Helpers
{
	public static class WebForm
	{
		public static string TextBlock(string name, string caption, string themeClass)
		{
			return Control("TEXTBLOCK", name, themeClass, null, caption);
		}

		/// <summary>
		/// The host lays the control out from controlInfo; the stand-in does not lay controls out.
		/// </summary>
		public static string Variable(string name, string themeClass, object controlInfo, Dictionary<string, object> properties)
		{
			return Control("VARIABLE", name, themeClass, properties, null);
		}

		public static string Attribute(string name, string themeClass, object controlInfo, Dictionary<string, object> properties)
		{
			return Control("ATTRIBUTE", name, themeClass, properties, null);
		}

		public static string Button(string name, string caption, string themeClass, string eventName)
		{
			return Control("BUTTON", name, themeClass, Properties("Event", eventName), caption);
		}

		public static string Image(string name, string source, string themeClass, string eventName)
		{
			Dictionary<string, object> properties = Properties("Event", eventName);
			properties["Source"] = source;
			return Control("IMAGE", name, themeClass, properties, null);
		}

		public static string ErrorViewer(string name, Dictionary<string, object> properties)
		{
			return Control("ERRORVIEWER", name, null, properties, null);
		}

		public static string EndTable()
		{
			return "</TABLE>";
		}

		public static string BeginGrid(string name, string themeClass, string rules, string backColor, int borderWidth,
			HTMLSFL.BackColorStyle_Enum backColorStyle, int cellSpacing, int cellPadding)
		{
			return string.Format("<GRID name=\"{0}\" class=\"{1}\" rules=\"{2}\" backcolor=\"{3}\" border=\"{4}\" backcolorstyle=\"{5}\" cellspacing=\"{6}\" cellpadding=\"{7}\">",
				name, themeClass, rules, backColor, borderWidth, backColorStyle, cellSpacing, cellPadding);
		}

		public static string EndGrid()
		{
			return "</GRID>";
		}

		private static Dictionary<string, object> Properties(string name, object value)
		{
			Dictionary<string, object> properties = new Dictionary<string, object>();
			properties[name] = value;
			return properties;
		}

		/// <summary>
		/// An element named after the control, its properties as attributes, and its caption as
		/// content when it has one.
		/// </summary>
		private static string Control(string tag, string name, string themeClass, Dictionary<string, object> properties, string caption)
		{
			StringBuilder markup = new StringBuilder();
			markup.Append('<').Append(tag).Append(" name=\"").Append(name).Append('"');
			if (themeClass != null)
				markup.Append(" class=\"").Append(themeClass).Append('"');
			if (properties != null)
				foreach (KeyValuePair<string, object> property in properties)
					markup.Append(' ').Append(property.Key).Append("=\"").Append(property.Value).Append('"');
			if (caption == null)
				return markup.Append("/>").ToString();
			return markup.Append('>').Append(caption).Append("</").Append(tag).Append('>').ToString();
		}
	}
}
