using System.Collections;
using System.Collections.Generic;
using System.Xml;
using Artech.Genexus.Common.Helpers;
using PuntoExe.Patterns.PXTools.Helper;

namespace PuntoExe.Patterns.PXParameterRequest.Helpers
{
	/// <summary>
	/// The level's parameters, each a parameter node with name and accessType (in, out, inout).
	/// </summary>
	public class ParameterList
	{
		private readonly XmlNodeList parameters;

		public ParameterList(XmlNodeList parameters)
		{
			this.parameters = parameters;
		}

		/// <summary>
		/// A hidden variable for each output parameter that has no field on the form.
		/// </summary>
		public string NonFormOutVariablesToHtml(ArrayList formVariables)
		{
			List<string> hidden = new List<string>();
			foreach (XmlNode parameter in parameters)
			{
				string access = Global.AttributeValue(parameter, "accessType");
				if ((access == "out" || access == "inout") && !formVariables.Contains(Global.NodeName(parameter)))
				{
					Dictionary<string, object> properties = new Dictionary<string, object>();
					properties["Visible"] = "False";
					hidden.Add(WebForm.Variable(Global.NodeName(parameter), "", null, properties));
				}
			}
			return string.Join("\r\n", hidden);
		}
	}
}
