using System.Xml;

namespace PuntoExe.Patterns.PXTools.Helper
{
	/// <summary>
	/// The variables that a level declares, each a variable node with name and type.
	/// </summary>
	public class ObjectVariables
	{
		private readonly XmlNode variables;

		public ObjectVariables(XmlNode variables)
		{
			this.variables = variables;
		}

		/// <summary>
		/// Declared type of the variable, or "" when it is not declared.
		/// </summary>
		public string TypeOf(string name)
		{
			XmlNode variable = variables == null ? null : variables.SelectSingleNode("variable[@name='" + name + "']");
			return variable == null ? string.Empty : Global.AttributeValue(variable, "type");
		}
	}
}
