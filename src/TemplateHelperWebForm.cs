using System;
using System.Text.RegularExpressions;

namespace PuntoExe.Patterns.PXParameterRequest.Helpers
{
	public enum TemplateElementType
	{
		ParameterForm,
		TableSeparator,
		ViewerProgramName,
		BottomImageActions,
		BottomActionButtons,
		ErrorViewer,
		CombosActions,
		WebForm_FormEnd
	}

	public class TemplateHelperWebFormResult
	{
		public TemplateHelperWebFormResult(TemplateElementType elementType, string htmlPrevious)
		{
			ElementType = elementType;
			HtmlPrevious = htmlPrevious;
		}

		public TemplateElementType ElementType { get; private set; }

		/// <summary>
		/// The layout HTML between the previous element and this one.
		/// </summary>
		public string HtmlPrevious { get; private set; }
	}

	/// <summary>
	/// Walks the web form layout of the settings, where each element stands as a {{Element}}
	/// marker, and changes the layout's elements by id before the walk.
	/// </summary>
	public class TemplateHelperWebForm
	{
		private static readonly Regex Marker = new Regex(@"\{\{(\w+)\}\}");
		private string html = string.Empty;
		private int position;

		public void OpenWebForm()
		{
			html = GlobalParameterRequestConfig.Config.Layout();
			position = 0;
		}

		public void ChangeClassWebFormId(string id, string themeClass)
		{
			SetAttribute(id, "class", themeClass);
		}

		/// <summary>
		/// Full width and height.
		/// </summary>
		public void ForzeExpandWebFormId(string id)
		{
			SetAttribute(id, "width", "100%");
			SetAttribute(id, "height", "100%");
		}

		/// <summary>
		/// Full width.
		/// </summary>
		public void ForzeMaximizeWebFormId(string id)
		{
			SetAttribute(id, "width", "100%");
		}

		/// <summary>
		/// The next marker's element with the HTML before it; at the end, WebForm_FormEnd with the
		/// rest of the layout.
		/// </summary>
		public TemplateHelperWebFormResult NextWebFormElement()
		{
			Match marker = Marker.Match(html, position);
			TemplateHelperWebFormResult result;
			if (marker.Success)
			{
				result = new TemplateHelperWebFormResult(
					(TemplateElementType)Enum.Parse(typeof(TemplateElementType), marker.Groups[1].Value),
					html.Substring(position, marker.Index - position));
				position = marker.Index + marker.Length;
			}
			else
			{
				result = new TemplateHelperWebFormResult(TemplateElementType.WebForm_FormEnd, html.Substring(position));
				position = html.Length;
			}
			return result;
		}

		/// <summary>
		/// Sets the attribute on the start tag whose id is id, replacing its value when it has one.
		/// </summary>
		private void SetAttribute(string id, string name, string value)
		{
			Regex tag = new Regex("<[^<>]*\\sid=\"" + Regex.Escape(id) + "\"[^<>]*>");
			Regex attribute = new Regex("\\s" + name + "=\"[^\"]*\"");
			string setting = " " + name + "=\"" + value + "\"";
			html = tag.Replace(html, delegate (Match start)
			{
				if (attribute.IsMatch(start.Value))
					return attribute.Replace(start.Value, setting, 1);
				return start.Value.Insert(start.Value.Length - 1, setting);
			}, 1);
		}
	}
}
