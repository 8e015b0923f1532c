/*
 * Builds what the host would hand the templates, then renders them into a string. Instance puts
 * the settings XML into the model under the pattern name and wraps the level XML in an instance
 * element. WebForm and RequestTable then take a template from the factory, set its inputs by name
 * and render it. Parameters loads the settings into the static configs before it builds the render
 * parameters, so a RequestTable call made with its result renders with those settings.
 */
using System.IO;
using System.Xml;
using Artech.Architecture.Common.Objects;
using Artech.Packages.Patterns.Objects;
using Artech.TemplateEngine;
using PuntoExe.Patterns.PXParameterRequest;
using PuntoExe.Patterns.PXParameterRequest.Helpers;
using PuntoExe.Patterns.PXTools.Helper;

// The templates read their settings through static configs, so the tests run one at a time.
[assembly: Xunit.CollectionBehavior(DisableTestParallelization = true)]

namespace PXParameterRequest.Tests
{
	/// <summary>
	/// Does the host's part for the tests: model, instance and element, then factory, properties
	/// and Render.
	/// </summary>
	internal static class Host
	{
		/// <summary>
		/// Holds the class names, grid values and scripts that the tests look for. The WebForm
		/// layout separates its markers with bracket pairs, so the tests can find each marker's
		/// output between them. Doubled quotes are the verbatim string's escape, and &amp;amp;Mode
		/// reads as &amp;Mode once parsed.
		/// </summary>
		public const string Settings = @"<Settings>
	<General>
		<Theme><CategoryCell>cCat</CategoryCell><LabelCell>cLabelCell</LabelCell><Label>cLabel</Label>
			<LabelData>cData</LabelData><AttributeCell>cAttCell</AttributeCell><Attribute>cAtt</Attribute><Rectangle>cRect</Rectangle></Theme>
		<Security><NeedSecurityOnStart>ProcedureView</NeedSecurityOnStart><Check>Chk</Check>
			<NotAuthorized>NoAuth</NotAuthorized><Parameters>&amp;Mode</Parameters></Security>
		<ContextVariables>
			<Web><ContextVariable><Name>&amp;WebCtx</Name><LoadProcedure>LoadWeb</LoadProcedure></ContextVariable></Web>
			<Win><ContextVariable><Name>&amp;WinCtx</Name><LoadProcedure>LoadWin</LoadProcedure></ContextVariable></Win>
		</ContextVariables>
		<Scripts>SHARED-SCRIPTS</Scripts>
	</General>
	<ParameterRequest>
		<Theme><ViewTable>cView</ViewTable><MaximizedTable>cMax</MaximizedTable><Separator>cSep</Separator><PgmName>cPgm</PgmName>
			<DataCategoryText>cCatText</DataCategoryText><Grid>cGrid</Grid><Button>cBtn</Button><Image>cImg</Image><Combo>cCombo</Combo><Prompt>cPrompt</Prompt></Theme>
		<Grid><Rules>rows</Rules><CellSpacing>3</CellSpacing><CellPadding>4</CellPadding></Grid>
		<WebForm><![CDATA[<TABLE id=""MainTable"" class=""cMain"">[{{ParameterForm}}][{{TableSeparator}}][{{ViewerProgramName}}][{{BottomImageActions}}][{{BottomActionButtons}}][{{CombosActions}}][{{ErrorViewer}}]</TABLE>]]></WebForm>
	</ParameterRequest>
</Settings>";

		/// <summary>
		/// A null settings string leaves PatternSettings empty, so the templates fall back on their
		/// default settings. Wrapping the level in an instance element lets the path
		/// /instance/level find it.
		/// </summary>
		public static PatternInstance Instance(string level, string settings)
		{
			KBModel model = new KBModel();
			if (settings != null)
				model.PatternSettings[PXParameterRequestSettings.PatternName] = settings;
			return new PatternInstance(model, "<instance>" + level + "</instance>");
		}

		/// <summary>
		/// The flag starts false, and the one writer collects both the template's output and
		/// anything rendered into its Response.
		/// </summary>
		public static string Render(Template template)
		{
			StringWriter writer = new StringWriter();
			bool newLinePending = false;
			template.Render(writer, ref newLinePending);
			return writer.ToString();
		}

		public static string WebForm(string level, string settings = Settings)
		{
			// SetProperty looks the property up by name, and GetProperty returns null for an
			// unknown name, so a misspelt name fails with a NullReferenceException.
			Template template = TemplatesClassesFactory.GetTemplateInstance("ParameterWebForm");
			template.SetProperty("Instance", Instance(level, settings));
			template.SetProperty("Element", new PatternInstanceElement("/instance/level"));
			return Render(template);
		}

		/// <summary>
		/// The render parameters of the level, built as ParameterWebForm builds them, after the
		/// settings are loaded.
		/// </summary>
		public static DktParmRequestParameters Parameters(string level, string settings = Settings)
		{
			PatternInstance instance = Instance(level, settings);
			PatternInstanceElement element = new PatternInstanceElement("/instance/level");
			// Both configs are loaded before the panel is loaded and the parameters are built.
			XmlDocument settingsDocument = PXParameterRequestSettings.Get(instance.Model).ToXmlDocument();
			GlobalParameterRequestConfig.FromXml(settingsDocument);
			GlobalConfigGeneral.FromXml(settingsDocument);
			PXParameterRequestInstance panel = PXParameterRequestInstance.Load(instance);
			// Each call to ToXmlDocument parses a new document, so mainNode belongs to a different
			// document from the one the panel read.
			XmlNode mainNode = instance.PatternPart.ToXmlDocument().SelectSingleNode(element.InternalPath);
			return new DktParmRequestParameters(panel, panel.GetElement<LevelElement>(element), mainNode);
		}

		public static string RequestTable(DktParmRequestParameters parameters)
		{
			Template template = TemplatesClassesFactory.GetTemplateInstance("ParameterForm");
			template.SetProperty("dktParameters", parameters);
			return Render(template);
		}
	}
}
