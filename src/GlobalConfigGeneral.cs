using System.Xml;

namespace PuntoExe.Patterns.PXTools.Helper
{
	/// <summary>
	/// The General section of the pattern settings, loaded once per render by FromXml.
	/// </summary>
	public class GlobalConfigGeneral : SettingsSection
	{
		private static GlobalConfigGeneral config;

		private GlobalConfigGeneral(XmlNode section)
			: base(section)
		{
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
	}
}
