using System.Collections;
using System.Xml;
using Artech.Architecture.Common.Objects;
using PuntoExe.Patterns.PXTools.Helper;

namespace PuntoExe.Patterns.PXParameterRequest.Helpers
{
	/// <summary>
	/// Everything that the templates read for one render of a level, built once from the
	/// instance. The level node holds layout (attributes, tabs, grid), actions (the bottom
	/// actions), combos (the combo box actions), prompts, parameters and variables; the actions
	/// that stand in the layout are the form actions.
	/// </summary>
	public class DktParmRequestParameters
	{
		public DktParmRequestParameters(PXParameterRequestInstance panel, LevelElement mainElement, XmlNode mainNode)
		{
			MainNode = mainNode;
			LayoutNode = mainNode.SelectSingleNode("layout");
			KBModel = panel.Model;
			PanelName = mainElement.Name;
			GridPrefix = mainElement.GridPrefix;
			ShowProgramName = mainElement.ShowProgramName;
			Type = mainElement.Type;
			Vars = new ObjectVariables(mainElement.Node.SelectSingleNode("variables"));
			EmptyLabels = new ArrayList();
			FormState = new FormState();
			TemplateHelper = new TemplateHelperWebForm();
			PromptLists = new PromptLists(mainElement.Node.SelectNodes("prompts/prompt"));
			ParameterList = new ParameterList(mainElement.Node.SelectNodes("parameters/parameter"));

			AFormVariables = new ArrayList();
			foreach (XmlNode variable in LayoutNode.SelectNodes(".//variable"))
				AFormVariables.Add(Global.NodeName(variable));

			FormImageActions = new ImageActions();
			FormActionButtons = new ActionButtons();
			BottomImageActions = new ImageActions();
			BottomActionButtons = new ActionButtons();
			CombosActions = new CombosActions();
			AllActionEvents = new ActionEvents();
			Confirms = new ActionConfirms();
			Sort(LayoutNode.SelectNodes(".//action"), FormImageActions, FormActionButtons);
			Sort(mainElement.Node.SelectNodes("actions/action"), BottomImageActions, BottomActionButtons);
			foreach (XmlNode node in mainElement.Node.SelectNodes("combos/action"))
			{
				PatternAction action = new PatternAction(node);
				CombosActions.Add(action);
				AllActionEvents.Add(action);
			}
		}

		public XmlNode MainNode { get; private set; }
		public XmlNode LayoutNode { get; private set; }
		public KBModel KBModel { get; private set; }
		public string PanelName { get; private set; }
		public string GridPrefix { get; private set; }
		public string ShowProgramName { get; private set; }
		public Global.ObjType Type { get; private set; }
		public ObjectVariables Vars { get; private set; }
		public ArrayList EmptyLabels { get; private set; }
		public FormState FormState { get; private set; }
		public TemplateHelperWebForm TemplateHelper { get; private set; }
		public PromptLists PromptLists { get; private set; }
		public ParameterList ParameterList { get; private set; }
		public ArrayList AFormVariables { get; private set; }
		public ImageActions FormImageActions { get; private set; }
		public ActionButtons FormActionButtons { get; private set; }
		public ImageActions BottomImageActions { get; private set; }
		public ActionButtons BottomActionButtons { get; private set; }
		public CombosActions CombosActions { get; private set; }
		public ActionEvents AllActionEvents { get; private set; }
		public ActionConfirms Confirms { get; private set; }

		/// <summary>
		/// Puts each action into the images or the buttons by its control type; every one of them
		/// also goes into AllActionEvents and Confirms, since each has a control of its own.
		/// </summary>
		private void Sort(XmlNodeList nodes, ImageActions images, ActionButtons buttons)
		{
			foreach (XmlNode node in nodes)
			{
				PatternAction action = new PatternAction(node);
				if (action.IsImage)
					images.Add(action);
				else
					buttons.Add(action);
				AllActionEvents.Add(action);
				Confirms.Add(action);
			}
		}
	}
}
