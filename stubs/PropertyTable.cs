// Stand-in for the host IDE's SDK: the property table that the templates keep their inputs in.
using System;
using System.Collections.Generic;

namespace Artech.Helper
{
	[Serializable]
	public class PropertySpec
	{
		/// <summary>
		/// The stand-in's table does not check declarations, so nothing is kept of the spec.
		/// </summary>
		public PropertySpec(string name, Type type, string category, string description)
		{
		}
	}

	[Serializable]
	public class PropertyTable
	{
		private readonly Dictionary<string, object> values = new Dictionary<string, object>();
		private readonly List<PropertySpec> properties = new List<PropertySpec>();

		public List<PropertySpec> Properties
		{
			get { return properties; }
		}

		/// <summary>
		/// The value stored under name; null while unset.
		/// </summary>
		public object this[string name]
		{
			get
			{
				object value;
				values.TryGetValue(name, out value);
				return value;
			}
			set { values[name] = value; }
		}
	}
}
