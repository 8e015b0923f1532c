using System.Collections.Generic;
using System.Text;
using System.Xml;
using Artech.Genexus.Common.Helpers;
using PuntoExe.Patterns.PXTools.Helper;

namespace PuntoExe.Patterns.PXParameterRequest.Helpers
{
	/// <summary>
	/// An action of the level: its control is an image when controlType is "Image", else a
	/// button, and it raises its event (the node's event, else its name).
	/// </summary>
	public class PatternAction
	{
		private readonly XmlNode node;

		public PatternAction(XmlNode node)
		{
			this.node = node;
		}

		public string Name
		{
			get { return Global.NodeName(node); }
		}

		public string Caption
		{
			get { return Global.NodeDescription(node); }
		}

		public bool IsImage
		{
			get { return Global.AttributeValue(node, "controlType") == "Image"; }
		}

		public string Event
		{
			get { return "'" + (Global.AttributeValue(node, "event") != string.Empty ? Global.AttributeValue(node, "event") : Name) + "'"; }
		}

		public string Confirm
		{
			get { return Global.AttributeValue(node, "confirm"); }
		}

		public string ControlName
		{
			get { return (IsImage ? "img" : "btn") + Name; }
		}

		public string ToHtml()
		{
			if (IsImage)
				return WebForm.Image(ControlName, Global.AttributeValue(node, "image"), GlobalParameterRequestConfig.Config.Theme("Image"), Event);
			return WebForm.Button(ControlName, Caption, GlobalParameterRequestConfig.Config.Theme("Button"), Event);
		}
	}

	/// <summary>
	/// A group of actions. Buttons and images carry their events themselves, so nothing follows
	/// the form for them.
	/// </summary>
	public class ActionList
	{
		protected readonly List<PatternAction> actions = new List<PatternAction>();

		public int Count
		{
			get { return actions.Count; }
		}

		public void Add(PatternAction action)
		{
			actions.Add(action);
		}

		public PatternAction GetActionByName(string name)
		{
			return actions.Find(delegate (PatternAction action) { return action.Name == name; });
		}

		public virtual string ToHtml()
		{
			return string.Join("\r\n", actions.ConvertAll(delegate (PatternAction action) { return action.ToHtml(); }));
		}

		public virtual string PostCodeToHtml()
		{
			return string.Empty;
		}
	}

	public class ImageActions : ActionList
	{
	}

	public class ActionButtons : ActionList
	{
	}

	/// <summary>
	/// Actions offered in a combo box: choosing one clicks its event trigger (see ActionEvents).
	/// </summary>
	public class CombosActions : ActionList
	{
		public override string ToHtml()
		{
			StringBuilder html = new StringBuilder("<SELECT name=\"cmbActions\" class=\"");
			html.Append(GlobalParameterRequestConfig.Config.Theme("Combo")).Append("\" onchange=\"PXRunComboAction(this)\">\r\n<OPTION value=\"\"></OPTION>\r\n");
			foreach (PatternAction action in actions)
				html.Append("<OPTION value=\"evt").Append(action.Name).Append("\">").Append(action.Caption).Append("</OPTION>\r\n");
			return html.Append("</SELECT>").ToString();
		}

		public override string PostCodeToHtml()
		{
			if (Count == 0)
				return string.Empty;
			return "<SCRIPT type=\"text/javascript\">\r\nfunction PXRunComboAction(combo) {\r\n"
				+ "\tvar triggers = document.getElementsByName(combo.value);\r\n"
				+ "\tif (triggers.length > 0) triggers[0].click();\r\n\tcombo.selectedIndex = 0;\r\n}\r\n</SCRIPT>";
		}
	}

	/// <summary>
	/// Every action of the level: after the form, a hidden trigger for each action's event.
	/// </summary>
	public class ActionEvents : ActionList
	{
		public override string PostCodeToHtml()
		{
			if (Count == 0)
				return string.Empty;
			StringBuilder html = new StringBuilder("<DIV style=\"display:none\">\r\n");
			foreach (PatternAction action in actions)
				html.Append(WebForm.Button("evt" + action.Name, action.Caption, "", action.Event)).Append("\r\n");
			return html.Append("</DIV>").ToString();
		}
	}

	/// <summary>
	/// Asks for confirmation before the controls of actions that carry a confirm text.
	/// </summary>
	public class ActionConfirms : ActionList
	{
		public override string ToHtml()
		{
			StringBuilder html = new StringBuilder();
			foreach (PatternAction action in actions)
				if (action.Confirm != string.Empty)
					html.Append("PXConfirm(\"").Append(action.ControlName).Append("\", \"").Append(action.Confirm).Append("\");\r\n");
			if (html.Length == 0)
				return string.Empty;
			return "<SCRIPT type=\"text/javascript\">\r\nfunction PXConfirm(name, text) {\r\n"
				+ "\tvar controls = document.getElementsByName(name);\r\n"
				+ "\tfor (var i = 0; i < controls.length; i++) controls[i].onclick = function () { return window.confirm(text); };\r\n}\r\n"
				+ html + "</SCRIPT>";
		}
	}
}
