using System.Xml;

namespace PuntoExe.Patterns.PXTools.Helper
{
	/// <summary>
	/// One section of the pattern settings document.
	/// </summary>
	public class SettingsSection
	{
		protected readonly XmlNode section;

		protected SettingsSection(XmlNode section)
		{
			this.section = section;
		}

		/// <summary>
		/// Text of the setting at path, or "" when it is missing.
		/// </summary>
		public string Value(string path)
		{
			XmlNode node = section.SelectSingleNode(path);
			return node == null ? string.Empty : node.InnerText;
		}
	}
}
