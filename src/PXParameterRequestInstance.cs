using System.Xml;
using Artech.Architecture.Common.Objects;
using Artech.Packages.Patterns.Objects;

namespace PuntoExe.Patterns.PXParameterRequest
{
	/// <summary>
	/// Typed view of a pattern instance: its document and the model it belongs to.
	/// </summary>
	public class PXParameterRequestInstance
	{
		private XmlDocument document;

		public KBModel Model { get; private set; }

		public static PXParameterRequestInstance Load(PatternInstance instance)
		{
			PXParameterRequestInstance panel = new PXParameterRequestInstance();
			panel.document = instance.PatternPart.ToXmlDocument();
			panel.Model = instance.Model;
			return panel;
		}

		/// <summary>
		/// Typed view of the element's node, found at its InternalPath.
		/// </summary>
		public T GetElement<T>(PatternInstanceElement element) where T : LevelElement, new()
		{
			T typed = new T();
			typed.Node = document.SelectSingleNode(element.InternalPath);
			return typed;
		}
	}
}
