using System.Xml;

namespace PuntoExe.Patterns.PXTools.Helper
{
	/// <summary>
	/// The General section of the pattern settings, loaded once per render by FromXml.
	/// </summary>
	public class GlobalConfigGeneral
	{
		private static GlobalConfigGeneral config;
		private readonly XmlNode section;

		private GlobalConfigGeneral(XmlNode section)
		{
			this.section = section;
		}

		public static GlobalConfigGeneral Config
		{
			get { return config; }
		}

		public static void FromXml(XmlDocument settings)
		{
			config = new GlobalConfigGeneral(settings.SelectSingleNode("/Settings/General"));
		}

		/// <summary>
		/// Context variables configured for the platform, each with Name and LoadProcedure.
		/// </summary>
		public XmlNodeList ContextVariables(Global.Platform platform)
		{
			return section.SelectNodes("ContextVariables/" + platform + "/ContextVariable");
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
