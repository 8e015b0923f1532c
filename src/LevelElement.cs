/*
 * Each property reads an attribute of the level node on every access. Node is set after
 * construction by PXParameterRequestInstance.GetElement, so it must be set before any property is
 * read.
 */
using System;
using System.Xml;
using PuntoExe.Patterns.PXTools.Helper;

namespace PuntoExe.Patterns.PXParameterRequest
{
	/// <summary>
	/// Typed view of a level node of the instance.
	/// </summary>
	public class LevelElement
	{
		public XmlNode Node { get; internal set; }

		public string Name
		{
			get { return Global.NodeName(Node); }
		}

		public Global.ObjType Type
		{
			// The type attribute must name an ObjType member, such as WorkWithView. When the
			// attribute is missing, AttributeValue gives "", and Enum.Parse throws on that and on
			// any unknown name.
			get { return (Global.ObjType)Enum.Parse(typeof(Global.ObjType), Global.AttributeValue(Node, "type")); }
		}

		public string GridPrefix
		{
			get { return Global.AttributeValue(Node, "gridPrefix"); }
		}

		public string ShowProgramName
		{
			get { return Global.AttributeValue(Node, "showProgramName"); }
		}
	}
}
