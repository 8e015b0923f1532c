using System.Xml;
using PuntoExe.Patterns.PXTools.Helper;

namespace PuntoExe.Patterns.PXParameterRequest.Helpers
{
	/// <summary>
	/// The ParameterRequest section of the pattern settings: theme classes, grid settings and the
	/// web form layout. Loaded once per render by FromXml.
	/// </summary>
	public class GlobalParameterRequestConfig : SettingsSection
	{
		private static GlobalParameterRequestConfig config;

		private GlobalParameterRequestConfig(XmlNode section)
			: base(section)
		{
		}

		public static GlobalParameterRequestConfig Config
		{
			get { return config; }
		}

		public static void FromXml(XmlDocument settings)
		{
			config = new GlobalParameterRequestConfig(settings.SelectSingleNode("/Settings/ParameterRequest"));
		}

		public string Theme(string key)
		{
			return Value("Theme/" + key);
		}

		/// <summary>
		/// Grid setting (Rules, CellSpacing, CellPadding); "" when it is missing.
		/// </summary>
		public string Grid(string key)
		{
			return Value("Grid/" + key);
		}

		/// <summary>
		/// The web form layout HTML, with a {{Element}} marker where each element goes.
		/// </summary>
		public string Layout()
		{
			return Value("WebForm").Trim();
		}
	}
}
