using System.IO;
using System.Xml;
using Artech.Architecture.Common.Objects;

namespace PuntoExe.Patterns.PXParameterRequest
{
	/// <summary>
	/// The pattern's settings in a model: the model's own, or the defaults that ship with the
	/// pattern when the model holds none.
	/// </summary>
	public class PXParameterRequestSettings
	{
		public const string PatternName = "PXParameterRequest";
		private readonly string xml;

		private PXParameterRequestSettings(string xml)
		{
			this.xml = xml;
		}

		public static PXParameterRequestSettings Get(KBModel model)
		{
			string xml;
			if (!model.PatternSettings.TryGetValue(PatternName, out xml))
			{
				using (Stream stream = typeof(PXParameterRequestSettings).Assembly.GetManifestResourceStream("PXParameterRequestSettings.xml"))
				using (StreamReader reader = new StreamReader(stream))
					xml = reader.ReadToEnd();
			}
			return new PXParameterRequestSettings(xml);
		}

		/// <summary>
		/// A new document of the settings on each call.
		/// </summary>
		public XmlDocument ToXmlDocument()
		{
			XmlDocument document = new XmlDocument();
			document.LoadXml(xml);
			return document;
		}
	}
}
