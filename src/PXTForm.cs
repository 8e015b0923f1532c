using System.Xml;
using Artech.Genexus.Common.Helpers;

namespace PuntoExe.Patterns.PXTools.Helper
{
	/// <summary>
	/// Form pieces that the pattern's templates share: text blocks, tables, the refresh timer,
	/// rectangles and the shared scripts.
	/// </summary>
	public static class PXTForm
	{
		public static string TextBlock(string name, string caption, string themeClass)
		{
			return WebForm.TextBlock(name, caption, themeClass);
		}

		/// <summary>
		/// Opens a table that WebForm.EndTable closes.
		/// </summary>
		public static string BeginTable(string name, string themeClass, int cellSpacing, int cellPadding, string rules, int border)
		{
			return string.Format("<TABLE id=\"{0}\" class=\"{1}\" cellspacing=\"{2}\" cellpadding=\"{3}\" rules=\"{4}\" border=\"{5}\">",
				name, themeClass, cellSpacing, cellPadding, rules, border);
		}

		/// <summary>
		/// Reloads the page every interval seconds.
		/// </summary>
		public static string Timer(string interval)
		{
			return "<SCRIPT type=\"text/javascript\">window.setInterval(function () { window.location.reload(); }, "
				+ interval + " * 1000);</SCRIPT>";
		}

		/// <summary>
		/// Opens a framed box captioned with the node's description; EndRectangle closes it.
		/// </summary>
		public static string BeginRectangle(XmlNode node)
		{
			return "<FIELDSET class=\"" + Global.ThemeClass("rectangleClass", "Rectangle", node) + "\"><LEGEND>"
				+ Global.NodeDescription(node) + "</LEGEND>";
		}

		public static string EndRectangle(XmlNode node)
		{
			return "</FIELDSET>";
		}

		/// <summary>
		/// The shared script block from the settings.
		/// </summary>
		public static string Javascripts()
		{
			return GlobalConfigGeneral.Config.Value("Scripts").Trim();
		}
	}
}
