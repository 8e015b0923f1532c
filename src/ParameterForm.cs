/*
 * Builds the HTML body of a parameter request form from the layout XML held in the dktParameters
 * property. RenderCode opens one outer table, then walks the layout node's children. Attribute
 * sections and each tab get a fresh ParameterFormLevel template, which receives the section's
 * child nodes and shared collections through SetProperty. A grid section is written directly as a
 * grid of attribute and variable columns. The parent web form must set dktParameters before
 * rendering.
 */
namespace Artech.TemplateEngine
{
	using System;
	using System.IO;
	using System.Xml;
	using Artech.Architecture.Common.Objects;
	using Artech.Genexus.Common;
	using Artech.Genexus.Common.Helpers;
	using Artech.Genexus.Common.Objects;
	using Artech.Genexus.Common.Properties;
	using Artech.Genexus.Common.Parts;
	using Artech.Genexus.Common.Parts.SDT;
	using PuntoExe.Patterns.PXTools.Helper;
	using PuntoExe.Patterns.PXParameterRequest;
	using PuntoExe.Patterns.PXParameterRequest.Helpers;

	[Serializable]
	public class ParameterForm : Artech.TemplateEngine.Template, Artech.TemplateEngine.ITemplateInterface, Artech.TemplateEngine.ITemplateInfoInterface
	{

		/// <summary>
		/// Holds the child template for the section being rendered. CompileParameterFormLevel
		/// replaces it with a new instance for every section, so properties set for one section
		/// never carry into the next.
		/// </summary>
		protected Artech.TemplateEngine.Template m_ParameterFormLevel;
		/// <summary>
		/// These static fields are shared by every instance of this class. The matching instance
		/// properties write straight into them, so a set on any one instance changes the value for
		/// all instances.
		/// </summary>
		private static string myDirectoryName = @"P:\Patterns\PuntoExe\5.0\for XTilo\DktCompiler\PXParameterRequest\";
		public static System.String myLanguageString = "C#";
		public static System.String myDescription = "Grid Template";
		public static System.String myTargetLanguage = "GX";
		/// <summary>
		/// Each instance starts with its own table holding only the "dktParameters" entry declared
		/// by CreatePropertiesTable.
		/// </summary>
		protected Artech.Helper.PropertyTable m_Properties = CreatePropertiesTable();
		
		public ParameterForm()
		{ 
		}
		
		public virtual string DirectoryName
		{
			get{ return myDirectoryName; }
			set{ myDirectoryName = value; }
		}
		
		public virtual string LanguageString
		{
			get{ return myLanguageString; }
			set{ myLanguageString = value; }
		}

		public virtual string Description
		{
			get{ return myDescription; }
			set{ myDescription = value; }
		}

		public virtual string TargetLanguage
		{
			get{ return myTargetLanguage; }
			set{ myTargetLanguage = value; }
		}

		public virtual Artech.Helper.PropertyTable PropertiesObject
		{
			get{ return m_Properties; }
			set{ m_Properties = value; }
		}
		
		/// <summary>
		/// Read and written through the property table under the same key. The getter casts
		/// whatever is stored there, so RenderCode dereferences a null if this was never set.
		/// </summary>
		[System.ComponentModel.Description("")]
		public virtual PuntoExe.Patterns.PXParameterRequest.Helpers.DktParmRequestParameters dktParameters
		{
			get{ return (PuntoExe.Patterns.PXParameterRequest.Helpers.DktParmRequestParameters)m_Properties["dktParameters"]; }
			set{ m_Properties["dktParameters"] = value; }
		}

		/// <summary>
		/// Swaps in a fresh table, discarding any dktParameters value already assigned.
		/// </summary>
		public virtual void CreateEmptyPropertiesTable()
		{
			m_Properties = CreatePropertiesTable();
		}

		void CompileParameterFormLevel()
		{
			m_ParameterFormLevel = new ParameterFormLevel();
		}
		
		public virtual void RenderCode(System.IO.TextWriter writer)
		{
			// The grid check wins over maximized. A layout with a grid child and maximized="true"
			// gets the ViewTable theme class. A layout with neither gets an empty class.
			string tableClass = "";
            if (dktParameters.LayoutNode.SelectSingleNode("grid") != null)
            {
                tableClass = GlobalParameterRequestConfig.Config.Theme("ViewTable");
            }
            else if (Global.AttributeValue(dktParameters.LayoutNode, "maximized").ToLower() == "true")
            {
                tableClass = GlobalParameterRequestConfig.Config.Theme("MaximizedTable");
            }
			Write(writer, PXTForm.BeginTable("TableRequest", tableClass, 0, 0, "none", 0));
			Write(writer, "\r\n");
			// Only children named attributes, tabs or grid produce output. Any other child node is
			// passed over silently.
			foreach (XmlNode formAtt in dktParameters.LayoutNode.ChildNodes)
			{
				if (formAtt.Name == "attributes")
				{
					Write(writer, "\t<TR>\r\n\t\t<TD>\r\n\t\t\t");
					Write(writer, PXTForm.BeginTable("", tableClass, 0, 0, "none", 0));
					Write(writer, "\r\n");

					// A new level template per section lets each section render with only its own
					// formChilds.
					CompileParameterFormLevel();
						
					if (m_ParameterFormLevel != null)
					{
						// Every section receives the whole layout node plus the shared vars,
						// labels, actions, prompt lists, form state and model. Only formChilds
						// (and FormCaption for tabs) differ between sections.
						m_ParameterFormLevel.SetProperty("IndentLevel", IndentLevel);
						m_ParameterFormLevel.SetProperty("node", dktParameters.LayoutNode);
						m_ParameterFormLevel.SetProperty("formChilds", formAtt.ChildNodes );
						m_ParameterFormLevel.SetProperty("vars", dktParameters.Vars);
						m_ParameterFormLevel.SetProperty("emptyLabels", dktParameters.EmptyLabels);
						m_ParameterFormLevel.SetProperty("formImageActions", dktParameters.FormImageActions);
						m_ParameterFormLevel.SetProperty("formActionButtons", dktParameters.FormActionButtons);
						m_ParameterFormLevel.SetProperty("promptLists", dktParameters.PromptLists);
						m_ParameterFormLevel.SetProperty("formState", dktParameters.FormState);
						m_ParameterFormLevel.SetProperty("KBModel", dktParameters.KBModel);
						// The level template renders into the base Response and shares the
						// pending-newline flag by reference, so its output continues the same line
						// state as the surrounding writes.
						m_ParameterFormLevel.Render(Response, ref m_NewLinePending);
					}

					Write(writer, "\t\t\t");
					Write(writer, WebForm.EndTable());
					Write(writer, "\r\n\t\t</TD>\r\n\t</TR>\r\n");
				}
				else if ( formAtt.Name == "tabs" )
				{
					// The width is always 100%. The height falls back to 100% unless the tabs node
					// carries a non-empty height attribute.
					string heightTable = "100%";
					string widthTable = "100%";
					
					if (Global.AttributeValue(formAtt, "height") != string.Empty) 
						heightTable = Global.AttributeValue(formAtt, "height");

					Write(writer, "\t<TR>\r\n\t\t<TD height=\"");
					Write(writer, heightTable);
					Write(writer, "\" width=\"");
					Write(writer, widthTable);
					Write(writer, "\" valign=\"top\">\r\n\t\t\t");
					Write(writer, WebForm.TextBlock("htmTabIni","",""));
					Write(writer, "\r\n");

					// The counter rises once for every child node of tabs, so tab numbering
					// follows child order starting at 1.
					int num = 1;
					foreach (XmlNode tab in formAtt.ChildNodes)
					{
						// For a panel named "Orders", the second tab gets the div id "ORDERS_Tab2"
						// and the caption "Tab2".
						string id = dktParameters.PanelName.ToUpper() + "_Tab" + num.ToString().Trim();
						string caption = "Tab" + num.ToString().Trim();

						Write(writer, "\t\t\t<DIV id=\"");
						Write(writer, id);
						Write(writer, "\">\r\n\t\t\t\t");
						Write(writer, PXTForm.BeginTable("", "",0, 0, "none", 0));
						Write(writer, "\r\n");

						CompileParameterFormLevel();
							
						if (m_ParameterFormLevel != null)
						{
							m_ParameterFormLevel.SetProperty("IndentLevel", IndentLevel);
							m_ParameterFormLevel.SetProperty("node", dktParameters.LayoutNode );
							m_ParameterFormLevel.SetProperty("formChilds", tab.ChildNodes );
							m_ParameterFormLevel.SetProperty("vars", dktParameters.Vars );
							m_ParameterFormLevel.SetProperty("FormCaption", caption );
							m_ParameterFormLevel.SetProperty("emptyLabels", dktParameters.EmptyLabels);
							m_ParameterFormLevel.SetProperty("formImageActions", dktParameters.FormImageActions);
							m_ParameterFormLevel.SetProperty("formActionButtons", dktParameters.FormActionButtons);
							m_ParameterFormLevel.SetProperty("promptLists", dktParameters.PromptLists);
							m_ParameterFormLevel.SetProperty("formState", dktParameters.FormState);
							m_ParameterFormLevel.SetProperty("KBModel", dktParameters.KBModel);
							m_ParameterFormLevel.Render(Response, ref m_NewLinePending);
 						}

						Write(writer, "\t\t\t\t");
						Write(writer, WebForm.EndTable());
						Write(writer, "\r\n\t\t\t</DIV>\r\n");
						num++;
					}
					Write(writer, "\t\t\t");
					Write(writer, WebForm.TextBlock("htmTabFin","",""));
					Write(writer, "\r\n\t\t</TD>\r\n\t</TR>\r\n");
				}
				else if ( formAtt.Name == "grid" )
				{
					Write(writer, "\t<TR>\r\n\t\t<TD id=\"");
					Write(writer, dktParameters.GridPrefix);
					Write(writer, "GridCellMain\" colspan=\"2\" height=\"100%\" valign=\"top\">\r\n\t\t\t<Div id=\"");
					Write(writer, dktParameters.GridPrefix);
					Write(writer, "GridMainTable\">\r\n\t\t\t\t");
					// The grid header table uses the literal class "ViewTable" rather than the
					// themed value chosen for tableClass.
					Write(writer, PXTForm.BeginTable("TableGridHeader", "ViewTable", 0, 0, "none", 0));
					Write(writer, "\r\n\t\t\t\t\t<TR>\r\n\t\t\t\t\t\t<TD id=\"");
					Write(writer, dktParameters.GridPrefix);
					Write(writer, "GridCell\" height=\"100%\" valign=\"top\">\r\n\t\t\t\t\t\t\t");
					Write(writer, PXTForm.TextBlock("htmDivIni","<DIV>",""));
					Write(writer, "\r\n\t\t\t\t\t\t\t\t");
					// CellSpacing and CellPadding come from configuration as strings. int.Parse
					// throws if either one is not an integer, which aborts the render.
					Write(writer, WebForm.BeginGrid("Grid1", 
								GlobalParameterRequestConfig.Config.Theme("Grid"),
								GlobalParameterRequestConfig.Config.Grid("Rules"),
								"",
								0,
								HTMLSFL.BackColorStyle_Enum.Uniform,
								int.Parse(GlobalParameterRequestConfig.Config.Grid("CellSpacing")),
								int.Parse(GlobalParameterRequestConfig.Config.Grid("CellPadding"))
							));
					Write(writer, "\t\t\t\t\t\t\t\r\n");

				      	// Each grid child must be an attribute, resolved against the model, or a
				      	// variable, resolved against Vars. Any other child name throws an
				      	// ApplicationException.
				      	foreach (XmlNode gridAtt in  formAtt.ChildNodes)
				        {
				            if (gridAtt.Name == "attribute")
				            {
								Write(writer, "\t\t\t\t\t");
								Write(writer, ControlInfo.AttributeInWebpanelGrid(gridAtt, dktParameters.KBModel));
								Write(writer, "\r\n");
				            }
				            else if (gridAtt.Name == "variable")
				            {
								Write(writer, "\t\t\t\t\t");
								Write(writer, ControlInfo.VariableInWebpanelGrid(gridAtt, dktParameters.Vars));
								Write(writer, "\r\n");
				            }
				            else
				            throw new ApplicationException("Unexpected dktParameters.MainNode dktParameters.Type: " + gridAtt.Name);
				        }

					Write(writer, "\t\t\t\t\t\t\t\t");
					Write(writer, WebForm.EndGrid());
					Write(writer, "\r\n\t\t\t\t\t\t\t");
					Write(writer, PXTForm.TextBlock("htmDivFin","</DIV>",""));
					Write(writer, "\t\t\t\t\t\t\t\r\n\t\t\t\t\t\t</TD>\r\n\t\t\t\t\t</TR>\r\n\t\t\t\t");
					Write(writer, WebForm.EndTable());
					Write(writer, "\r\n\t\t\t</Div>\r\n\t\t</TD>\r\n\t</TR>\r\n");
				}
			}
			// Closes the outer TableRequest table opened before the loop.
			Write(writer, WebForm.EndTable());
			Write(writer, "\r\n");
		}
		
		public virtual void DisposeDomain()
		{
		}

		/// <summary>
		/// Declares the single typed "dktParameters" property that SetProperty and the indexer
		/// address.
		/// </summary>
		private static Artech.Helper.PropertyTable CreatePropertiesTable()
		{
			Artech.Helper.PropertyTable table = new Artech.Helper.PropertyTable();
			Artech.Helper.PropertySpec spec = null;
			spec = new Artech.Helper.PropertySpec("dktParameters", typeof(PuntoExe.Patterns.PXParameterRequest.Helpers.DktParmRequestParameters), "", "");
			table.Properties.Add(spec);
			return(table);
		}

	}
}
