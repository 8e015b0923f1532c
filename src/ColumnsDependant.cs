using System;
using System.Collections.Generic;
using System.Xml;
using PuntoExe.Patterns.PXTools.Helper;

namespace PuntoExe.Patterns.PXParameterRequest.Helpers
{
	/// <summary>
	/// Column spans of one form level, so that every &lt;TR&gt; of the level spans the same
	/// number of table columns. A control or an action is a label cell plus a cell of its span; a
	/// row, a rectangle, a columns block or a plain label is one cell of the whole width; an
	/// independent label is a label cell plus a data cell. When the layout's columnsDependant is
	/// true, a row lays its children straight into the level's columns: each child's label cell
	/// and data cell take one column, and the row's last data cell takes what is left.
	/// </summary>
	public class ColumnsDependant
	{
		private readonly bool layoutDependant;
		private readonly int width = 2;
		private readonly Dictionary<XmlNode, int> used = new Dictionary<XmlNode, int>();

		public ColumnsDependant(XmlNode layout, XmlNodeList formChilds)
		{
			layoutDependant = Global.AttributeValue(layout, "columnsDependant").ToLower() == "true";
			List<XmlNode> rows = new List<XmlNode>();
			foreach (XmlNode child in formChilds)
			{
				if (IsColumnDependant(child))
				{
					rows.Add(child);
					width = Math.Max(width, RowColumns(child));
				}
			}
			foreach (XmlNode row in rows)
				used[LastDataChild(row)] = 1 + width - RowColumns(row);
		}

		/// <summary>
		/// Columns that the child's cells span at this level, its label cell aside.
		/// </summary>
		public int TabularDataColSpan(XmlNode child)
		{
			switch (child.Name)
			{
				case "row":
				case "rectangle":
				case "columns":
					return width;
				case "label":
					return IsIndependentLabel(child) ? width - 1 : width;
				default:
					return width - 1;
			}
		}

		/// <summary>
		/// Whether the row lays its children into the level's columns rather than in a nested
		/// table: the layout asks for it and the row has a data cell to take the rest.
		/// </summary>
		public bool IsColumnDependant(XmlNode row)
		{
			return layoutDependant && row.Name == "row" && LastDataChild(row) != null;
		}

		/// <summary>
		/// Columns that the data cell of a column-dependent row's child spans.
		/// </summary>
		public int ColumnsDependantUsed(XmlNode child)
		{
			int columns;
			return used.TryGetValue(child, out columns) ? columns : 1;
		}

		/// <summary>
		/// A label with data attributes, or with neither description nor name, gets a label cell
		/// and a data cell.
		/// </summary>
		private static bool IsIndependentLabel(XmlNode label)
		{
			return Global.AttributeValue(label, "descriptionData") != string.Empty
				|| Global.AttributeValue(label, "nameData") != string.Empty
				|| (Global.NodeDescription(label) == string.Empty && Global.NodeName(label) == string.Empty);
		}

		/// <summary>
		/// The row's leading label cell plus the label and data cells of its children.
		/// </summary>
		private static int RowColumns(XmlNode row)
		{
			int columns = 1;
			int index = 0;
			foreach (XmlNode child in row)
			{
				if (HasLabelCell(child, index))
					columns++;
				if (HasDataCell(child))
					columns++;
				index++;
			}
			return columns;
		}

		private static XmlNode LastDataChild(XmlNode row)
		{
			XmlNode last = null;
			foreach (XmlNode child in row)
			{
				if (HasDataCell(child))
					last = child;
			}
			return last;
		}

		/// <summary>
		/// The first child's label went into the row's leading cell; a later child with a label
		/// opens a label cell of its own.
		/// </summary>
		private static bool HasLabelCell(XmlNode child, int index)
		{
			return index != 0 && Global.HasLabel(child);
		}

		/// <summary>
		/// Every child has a data cell unless it is a label without data attributes.
		/// </summary>
		private static bool HasDataCell(XmlNode child)
		{
			return !(child.Name == "label" && Global.AttributeValue(child, "descriptionData") == string.Empty)
				|| Global.AttributeValue(child, "nameData") != string.Empty;
		}
	}
}
