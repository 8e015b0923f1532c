/*
 * Produces the complete WebForm part for a parameter request pattern instance, wrapped in a Part
 * element whose source is a CDATA body. RenderCode loads the instance and element, installs the
 * model's settings into the global configuration, and builds one DktParmRequestParameters object
 * shared by the rest of the render. It then walks the template helper's web form elements, writing
 * each element's leading HTML and filling known placeholders, including a child ParameterForm. It
 * finishes with JavascriptForm, action post code and scripts.
 */
namespace Artech.TemplateEngine
{
	using System;
	using System.IO;
	using System.Xml;
	using Artech.Architecture.Common.Objects;
	using Artech.Packages.Patterns.Objects;
	using Artech.Genexus.Common;
	using Artech.Genexus.Common.Properties;
	using Artech.Genexus.Common.Helpers;
	using PuntoExe.Patterns.PXTools.Helper;
	using PuntoExe.Patterns.PXParameterRequest;
	using PuntoExe.Patterns.PXParameterRequest.Helpers;

	[Serializable]
	public class ParameterWebForm : Artech.TemplateEngine.Template, Artech.TemplateEngine.ITemplateInterface, Artech.TemplateEngine.ITemplateInfoInterface, Artech.TemplateEngine.IMainTemplateInterface
	{

		/// <summary>
		/// Child templates created afresh by their Compile methods just before they are rendered.
		/// </summary>
		protected Artech.TemplateEngine.Template m_ParameterForm;
		protected Artech.TemplateEngine.Template m_JavascriptForm;
		/// <summary>
		/// Static and shared by all instances; the instance property setters overwrite them for
		/// every instance.
		/// </summary>
		private static string myDirectoryName = @"P:\Patterns\PuntoExe\5.0\for XTilo\DktCompiler\PXParameterRequest\";
		public static System.String myLanguageString = "C#";
		public static System.String myDescription = "Selection Web Form";
		public static System.String myTargetLanguage = "GX";
		protected Artech.Helper.PropertyTable m_Properties = CreatePropertiesTable();

		public ParameterWebForm()
		{
		}
		
		/// <summary>
		/// Always true, marking this as the top-level template rather than one nested inside
		/// another.
		/// </summary>
		public virtual bool IsMainTemplate
		{
			get{ return true; }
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
		/// These four values live in the property table under their own names. RenderCode reads
		/// Instance and Element, so both must be set before rendering.
		/// </summary>
		[System.ComponentModel.Description("")]
		public virtual Artech.Architecture.Common.Objects.KBObject Object
		{
			get{ return (Artech.Architecture.Common.Objects.KBObject)m_Properties["Object"]; }
			set{ m_Properties["Object"] = value; }
		}
		[System.ComponentModel.Description("")]
		public virtual Artech.Architecture.Common.Objects.KBObjectPart Part
		{
			get{ return (Artech.Architecture.Common.Objects.KBObjectPart)m_Properties["Part"]; }
			set{ m_Properties["Part"] = value; }
		}
		[System.ComponentModel.Description("")]
		public virtual Artech.Packages.Patterns.Objects.PatternInstance Instance
		{
			get{ return (Artech.Packages.Patterns.Objects.PatternInstance)m_Properties["Instance"]; }
			set{ m_Properties["Instance"] = value; }
		}
		[System.ComponentModel.Description("")]
		public virtual Artech.Packages.Patterns.Objects.PatternInstanceElement Element
		{
			get{ return (Artech.Packages.Patterns.Objects.PatternInstanceElement)m_Properties["Element"]; }
			set{ m_Properties["Element"] = value; }
		}

		public virtual void CreateEmptyPropertiesTable()
		{
			m_Properties = CreatePropertiesTable();
		}

		/// <summary>
		/// Each call creates a new template, so no properties from an earlier render remain.
		/// </summary>
		void CompileParameterForm()
		{
			m_ParameterForm = new ParameterForm();
		}
		
		void CompileJavascriptForm()
		{
			m_JavascriptForm = new JavascriptForm();
		}
		
		public virtual void RenderCode(System.IO.TextWriter writer)
		{
			// The CDATA section opened here is closed by the final write of RenderCode. Everything
			// in between becomes the part source.
			Write(writer, "<Part type=\"");
			Write(writer, Artech.Genexus.Common.PartType.WebForm);
			Write(writer, "\">\r\n<Source><![CDATA[");

			PXParameterRequestInstance panel = PXParameterRequestInstance.Load(Instance);
			LevelElement mainElement = panel.GetElement<LevelElement>(Element);
			XmlDocument docPrompt = Instance.PatternPart.ToXmlDocument();
			// The element's InternalPath is evaluated as XPath against the pattern part's XML to
			// find the node describing this form.
			XmlNode mainNode = docPrompt.SelectSingleNode(Element.InternalPath);

			// The global configuration must be loaded before rendering starts. Theme and grid
			// lookups in ParameterForm and in this method read
			// GlobalParameterRequestConfig.Config.
			PXParameterRequestSettings settings = PXParameterRequestSettings.Get(Instance.Model);
			GlobalParameterRequestConfig.FromXml(settings.ToXmlDocument());
			GlobalConfigGeneral.FromXml(settings.ToXmlDocument());
			
			DktParmRequestParameters dktParameters = new DktParmRequestParameters(panel, mainElement, mainNode);

			Write(writer, "<BODY>\r\n");

			// The autoRefresh comparison ignores case. The interval attribute is passed through
			// unchanged to the timer control.
			if (Global.AttributeValue(dktParameters.MainNode, "autoRefresh").ToLower() == "true")
			{
				Write(writer, PXTForm.Timer(Global.AttributeValue(dktParameters.MainNode, "autoRefreshInterval")));
				Write(writer, "\r\n");
			}
			string themeClass = Global.AttributeValue(dktParameters.LayoutNode, "themeClass");
            TemplateHelperWebFormResult webFormElement;
            // OpenWebForm comes before the class change, the expand or maximize override, and the
            // first NextWebFormElement. The MainTable adjustments are therefore applied before any
            // element is read.
            dktParameters.TemplateHelper.OpenWebForm();
            if (!string.Equals(themeClass, string.Empty)) dktParameters.TemplateHelper.ChangeClassWebFormId("MainTable", themeClass);
            // As in ParameterForm, a grid child takes precedence over maximized. Only one of
            // expand and maximize is applied.
            if (dktParameters.LayoutNode.SelectSingleNode("grid") != null)
            {
				//by default, the main grid of searcher will be esxpand  
				dktParameters.TemplateHelper.ForzeExpandWebFormId("MainTable");
			}
			else if (Global.AttributeValue(dktParameters.LayoutNode, "maximized").ToLower() == "true")
			{
				dktParameters.TemplateHelper.ForzeMaximizeWebFormId("MainTable");
			}
            webFormElement = dktParameters.TemplateHelper.NextWebFormElement();
            // Every element writes its HtmlPrevious first. Types not handled by the switch
            // contribute only that text. The loop stops at WebForm_FormEnd, whose HtmlPrevious is
            // written after the loop.
            while (webFormElement.ElementType != TemplateElementType.WebForm_FormEnd)
			{
				Write(writer, webFormElement.HtmlPrevious);
				Write(writer, "\r\n");
				switch (webFormElement.ElementType)
				{
    				// The shared parameters object is handed to ParameterForm, which renders the
    				// form body into the same Response.
    				case TemplateElementType.ParameterForm: 
						CompileParameterForm();
						if (m_ParameterForm != null)
						{
							m_ParameterForm.SetProperty("IndentLevel", IndentLevel);
							m_ParameterForm.SetProperty("dktParameters", dktParameters);
							m_ParameterForm.Render(Response, ref m_NewLinePending);
 						}
						break;
 					case TemplateElementType.TableSeparator:
						Write(writer, "\t\t");
						Write(writer, PXTForm.TextBlock("TableSeparator", "", GlobalParameterRequestConfig.Config.Theme("Separator")));
						Write(writer, "\r\n");
						break;
					case TemplateElementType.ViewerProgramName:
                        // This test is an exact, case-sensitive match on "true", unlike the
                        // lowercased attribute checks above.
                        if (dktParameters.ShowProgramName == "true")
                        {
							Write(writer, "\t\t");
							Write(writer, PXTForm.TextBlock("txtPgmName", dktParameters.PanelName, GlobalParameterRequestConfig.Config.Theme("PgmName")));
							Write(writer, "\r\n");
                        }
						break;
					case TemplateElementType.BottomImageActions:
						// Empty collections write nothing, not even the indentation.
						if (dktParameters.BottomImageActions.Count > 0)
						{
							Write(writer, "\t\t");
							Write(writer, dktParameters.BottomImageActions.ToHtml());
							Write(writer, "\r\n");
						}
						break;
					case TemplateElementType.BottomActionButtons:
						if (dktParameters.BottomActionButtons.Count > 0)
						{
							Write(writer, "\t\t");
							Write(writer, dktParameters.BottomActionButtons.ToHtml());
							Write(writer, "\r\n");
						}
						break;
					case TemplateElementType.ErrorViewer:
						Write(writer, "\t\t");
						Write(writer, WebForm.ErrorViewer("ctlError", null));
						Write(writer, "\r\n");
						break;
					case TemplateElementType.CombosActions:
						if (dktParameters.CombosActions.Count > 0)
						{
							Write(writer, "\t\t");
							Write(writer, dktParameters.CombosActions.ToHtml());
							Write(writer, "\r\n");
						}
						break;
				}
                webFormElement = dktParameters.TemplateHelper.NextWebFormElement();
			}
			Write(writer, webFormElement.HtmlPrevious);
			Write(writer, "\r\n");

			// The script template is rendered after the form closes and receives only IndentLevel.
			CompileJavascriptForm();
			
			if (m_JavascriptForm != null)
			{
				m_JavascriptForm.SetProperty("IndentLevel", IndentLevel);
				m_JavascriptForm.Render(Response, ref m_NewLinePending);
			}

			// Post code for every action collection is always written, even when the collection's
			// HTML was skipped inside the form.
			Write(writer, dktParameters.BottomActionButtons.PostCodeToHtml());
			Write(writer, "\r\n");
			Write(writer, dktParameters.FormActionButtons.PostCodeToHtml());
			Write(writer, "\r\n");
			Write(writer, dktParameters.FormImageActions.PostCodeToHtml());
			Write(writer, "\r\n");
			Write(writer, dktParameters.CombosActions.PostCodeToHtml());
			Write(writer, "\r\n");
			Write(writer, dktParameters.AllActionEvents.PostCodeToHtml());
			Write(writer, "\r\n");
			Write(writer, dktParameters.Confirms.ToHtml());
			Write(writer, "\r\n");

			// Only procedure views emit the parameter list's non-form output variables, measured
			// against the form's variables.
			if (dktParameters.Type == Global.ObjType.ProcedureView)
			{
				Write(writer, dktParameters.ParameterList.NonFormOutVariablesToHtml(dktParameters.AFormVariables));
				Write(writer, "\r\n");
			}

			// Every object type except WorkWithView gets the shared JavaScript block.
			if (dktParameters.Type != Global.ObjType.WorkWithView)
			{
				Write(writer, PXTForm.Javascripts());
				Write(writer, "\r\n");
			}
			Write(writer, "</BODY>]]>\r\n\t</Source>\r\n</Part>");
		}
		
		public virtual void DisposeDomain()
		{
		}

		/// <summary>
		/// Declares the four typed properties: Object, Part, Instance and Element.
		/// </summary>
		private static Artech.Helper.PropertyTable CreatePropertiesTable()
		{
			Artech.Helper.PropertyTable table = new Artech.Helper.PropertyTable();
			Artech.Helper.PropertySpec spec = null;
			spec = new Artech.Helper.PropertySpec("Object", typeof(Artech.Architecture.Common.Objects.KBObject), "", "");
			table.Properties.Add(spec);
			spec = new Artech.Helper.PropertySpec("Part", typeof(Artech.Architecture.Common.Objects.KBObjectPart), "", "");
			table.Properties.Add(spec);
			spec = new Artech.Helper.PropertySpec("Instance", typeof(Artech.Packages.Patterns.Objects.PatternInstance), "", "");
			table.Properties.Add(spec);
			spec = new Artech.Helper.PropertySpec("Element", typeof(Artech.Packages.Patterns.Objects.PatternInstanceElement), "", "");
			table.Properties.Add(spec);
			return(table);
		}

	}
}
