// Stand-in for the host IDE's SDK: the knowledge base model and objects, and the pattern
// instance that the host hands to the pattern's templates.
using System.Collections.Generic;
using System.Xml;
using Artech.Architecture.Common.Objects;

namespace Artech.Architecture.Common.Objects
{
	public class KBObject
	{
	}

	public class KBObjectPart
	{
	}

	public class KBModel
	{
		private readonly Dictionary<string, string> patternSettings = new Dictionary<string, string>();

		/// <summary>
		/// Settings XML of each pattern in this model, by pattern name; the host's part fills it.
		/// </summary>
		public Dictionary<string, string> PatternSettings
		{
			get { return patternSettings; }
		}
	}
}

namespace Artech.Packages.Patterns.Objects
{
	public class PatternInstancePart
	{
		private readonly string xml;

		public PatternInstancePart(string xml)
		{
			this.xml = xml;
		}

		/// <summary>
		/// A new document of the instance XML on each call.
		/// </summary>
		public XmlDocument ToXmlDocument()
		{
			XmlDocument document = new XmlDocument();
			document.LoadXml(xml);
			return document;
		}
	}

	public class PatternInstance
	{
		public PatternInstance(KBModel model, string xml)
		{
			Model = model;
			PatternPart = new PatternInstancePart(xml);
		}

		public KBModel Model { get; private set; }

		public PatternInstancePart PatternPart { get; private set; }
	}

	public class PatternInstanceElement
	{
		public PatternInstanceElement(string internalPath)
		{
			InternalPath = internalPath;
		}

		/// <summary>
		/// XPath of the element's node in the instance document.
		/// </summary>
		public string InternalPath { get; private set; }
	}
}
