/*
 * Renders each template through Host and checks the output by ordered substrings, by absence, by
 * exact text, or by summing the column spans of the rows. The level XML goes in as each test's
 * input. The security and layout tests load the static configs themselves, because those templates
 * read only the configs.
 */
using System;
using System.Collections.Generic;
using System.Text.RegularExpressions;
using System.Xml;
using Artech.TemplateEngine;
using PuntoExe.Patterns.PXParameterRequest.Helpers;
using PuntoExe.Patterns.PXTools.Helper;
using Xunit;

namespace PXParameterRequest.Tests
{
	public class TemplateTests
	{
		/// <summary>
		/// Touches each area the web form can write. autoRefreshInterval 45 becomes "45 * 1000".
		/// The layout action carries a confirm text, and the actions, combos and parameters each
		/// have entries. Its three parameters have the access types out, in and inout.
		/// </summary>
		private const string FullLevel = @"<level name='Emp' type='ProcedureView' gridPrefix='G' showProgramName='true' autoRefresh='TRUE' autoRefreshInterval='45'>
	<layout themeClass='cLayout'>
		<attributes><variable name='From' description='From'/><action name='Go' description='Go' controlType='Button' confirm='Sure?'/></attributes>
		<grid><attribute name='Id' description='Id'/></grid>
	</layout>
	<actions><action name='Print' controlType='Image' image='p.gif'/><action name='Close' description='Close'/></actions>
	<combos><action name='Export' description='Export' event='ExportXls'/></combos>
	<parameters><parameter name='From' accessType='out'/><parameter name='Key' accessType='in'/><parameter name='Picked' accessType='inout'/></parameters>
</level>";

		private static void InOrder(string text, params string[] parts)
		{
			// Each part is searched for from the end of the previous match, so a repeated part
			// such as "]" must turn up again further on. For example, in "a]b]" the parts "]", "]"
			// are found at 1 and then at 3.
			int at = 0;
			foreach (string part in parts)
			{
				int found = text.IndexOf(part, at, StringComparison.Ordinal);
				Assert.True(found >= 0, "missing, or out of order: " + part);
				at = found + part.Length;
			}
		}

		[Fact]
		public void FactoryGivesEachTemplateByItsExactName()
		{
			Assert.IsType<ParameterWebForm>(TemplatesClassesFactory.GetTemplateInstance("ParameterWebForm"));
			Assert.IsType<ParameterForm>(TemplatesClassesFactory.GetTemplateInstance("ParameterForm"));
			Assert.IsType<ParameterFormLevel>(TemplatesClassesFactory.GetTemplateInstance("ParameterFormLevel"));
			Assert.IsType<SecurityBlock>(TemplatesClassesFactory.GetTemplateInstance("SecurityBlock"));
			Assert.IsType<JavascriptForm>(TemplatesClassesFactory.GetTemplateInstance("JavascriptForm"));
			// The factory matches names by exact case, and it gives null for a lower-cased name as
			// well as for an unknown one.
			Assert.Null(TemplatesClassesFactory.GetTemplateInstance("parameterwebform"));
			Assert.Null(TemplatesClassesFactory.GetTemplateInstance("Other"));
		}

		[Fact]
		public void WebFormWritesThePartWithTheLayoutInOrder()
		{
			string part = Host.WebForm(FullLevel);

			// The part is wrapped with the WebForm part type id, and its lines end in CRLF.
			Assert.StartsWith("<Part type=\"d24a58ad-57ba-41b7-9e6e-eaca3543c778\">\r\n<Source><![CDATA[<BODY>\r\n", part);
			Assert.EndsWith("</BODY>]]>\r\n\t</Source>\r\n</Part>", part);
			// The refresh interval comes before the layout. The main table takes the layout's
			// themeClass cLayout instead of the settings' cMain and gains full width and height.
			// Each marker's output sits between its own brackets. After the table come the script
			// area, the hidden combo button with its event, the confirm call, the hidden inout
			// parameter and, last, the shared scripts.
			InOrder(part, "45 * 1000",
				"<TABLE id=\"MainTable\" class=\"cLayout\" width=\"100%\" height=\"100%\">[",
				"<TABLE id=\"TableRequest\" class=\"cView\"", "<BUTTON name=\"btnGo\"", "]",
				"[", "<TEXTBLOCK name=\"TableSeparator\" class=\"cSep\">", "]",
				"[", "<TEXTBLOCK name=\"txtPgmName\" class=\"cPgm\">Emp</TEXTBLOCK>", "]",
				"[", "<IMAGE name=\"imgPrint\" class=\"cImg\" Event=\"'Print'\" Source=\"p.gif\"/>", "]",
				"[", "<BUTTON name=\"btnClose\" class=\"cBtn\" Event=\"'Close'\">Close</BUTTON>", "]",
				"[", "<SELECT name=\"cmbActions\"", "<OPTION value=\"evtExport\">Export</OPTION>", "]",
				"[", "<ERRORVIEWER name=\"ctlError\"/>", "]</TABLE>",
				"<TEXTBLOCK name=\"htmScript\"", "function PXRunComboAction",
				"<BUTTON name=\"evtExport\" class=\"\" Event=\"'ExportXls'\">",
				"PXConfirm(\"btnGo\", \"Sure?\");",
				"<VARIABLE name=\"Picked\" class=\"\" Visible=\"False\"/>", "SHARED-SCRIPTS", "</BODY>");
			// Out and in parameters get no hidden variable. In FullLevel only the inout one does.
			Assert.DoesNotContain("name=\"From\" class=\"\" Visible", part);
			Assert.DoesNotContain("name=\"Key\" class=\"\" Visible", part);
		}

		[Fact]
		public void WebFormLeavesOutWhatTheLevelDoesNotAskForAndFallsBackOnTheDefaultSettings()
		{
			// Null settings give the default classes Table and MaximizedTable. With autoRefresh
			// 'no' no setInterval is written, and showProgramName 'True' still yields no
			// txtPgmName here.
			string part = Host.WebForm(@"<level name='Emp' type='WorkWithView' showProgramName='True' autoRefresh='no'>
	<layout maximized='true'><attributes/></layout>
	<parameters><parameter name='Out' accessType='out'/></parameters>
</level>", null);

			Assert.Contains("<TABLE id=\"MainTable\" class=\"Table\" cellpadding=\"0\" cellspacing=\"0\" width=\"100%\">", part);
			Assert.Contains("<TABLE id=\"TableRequest\" class=\"MaximizedTable\"", part);
			// The error viewer is written even when nothing else in the bottom area is.
			Assert.Contains("<ERRORVIEWER name=\"ctlError\"/>", part);
			foreach (string absent in new string[] { "setInterval", "txtPgmName", "<IMAGE", "<BUTTON", "<SELECT", "PXConfirm", "name=\"Out\"", "PXShowTab" })
				Assert.DoesNotContain(absent, part);
		}

		[Fact]
		public void RequestTableWritesTabsAndTheGridColumns()
		{
			// Tab ids join the upper-cased level name with a count from 1. The grid prefix G
			// starts the grid cell ids. The Amount column's DataType comes from the variables
			// section.
			DktParmRequestParameters parameters = Host.Parameters(@"<level name='Emp' type='ProcedureView' gridPrefix='G'>
	<layout>
		<tabs><tab><attribute name='A' description='A'/></tab><tab><variable name='B' description='B'/></tab></tabs>
		<grid><attribute name='Id' description='Id'/><variable name='Amount' description='Amount'/></grid>
	</layout>
	<variables><variable name='Amount' type='Numeric(8)'/></variables>
</level>");
			string table = Host.RequestTable(parameters);

			InOrder(table, "<TD height=\"100%\"", "<DIV id=\"EMP_Tab1\">", "<ATTRIBUTE name=\"A\"", "</DIV>",
				"<DIV id=\"EMP_Tab2\">", "<VARIABLE name=\"B\"", "</DIV>",
				"<TD id=\"GGridCellMain\"", "<Div id=\"GGridMainTable\">", "<TD id=\"GGridCell\"",
				"<GRID name=\"Grid1\" class=\"cGrid\" rules=\"rows\" backcolor=\"\" border=\"0\" backcolorstyle=\"Uniform\" cellspacing=\"3\" cellpadding=\"4\">",
				"<ATTRIBUTE name=\"Id\" class=\"cAtt\" Title=\"Id\"/>",
				"<VARIABLE name=\"Amount\" class=\"cAtt\" Title=\"Amount\" DataType=\"Numeric(8)\"/>", "</GRID>");
			// Two tabs give only EMP_Tab1 and EMP_Tab2.
			Assert.DoesNotContain("EMP_Tab3", table);
		}

		[Fact]
		public void GridRejectsOtherChildrenAndNeedsNumericSpacing()
		{
			// The {0} slot takes the extra grid child. A label child throws an
			// ApplicationException, and settings without CellSpacing throw a FormatException.
			const string level = "<level name='E' type='ProcedureView'><layout><grid><attribute name='Id'/>{0}</grid></layout></level>";
			Assert.Throws<ApplicationException>(() => Host.RequestTable(Host.Parameters(string.Format(level, "<label/>"))));
			Assert.Throws<FormatException>(() => Host.RequestTable(Host.Parameters(string.Format(level, ""),
				Host.Settings.Replace("<CellSpacing>3</CellSpacing>", ""))));
		}

		/// <summary>
		/// Sum of the column spans of each &lt;TR&gt; at the given table depth.
		/// </summary>
		private static List<int> RowSpans(string html, int depth)
		{
			// The nesting is counted from TABLE tags, so rows of tables nested inside a cell are
			// skipped. A bare <TR> at the depth starts a new sum, and each TD adds its colspan, or
			// 1 without one. For example, <TR><TD colspan="3"><TD> gives 4.
			List<int> spans = new List<int>();
			int level = 0;
			foreach (Match tag in Regex.Matches(html, @"</?TABLE\b[^>]*>|<TR>|<TD\b[^>]*>"))
			{
				if (tag.Value.StartsWith("<TABLE"))
					level++;
				else if (tag.Value.StartsWith("</TABLE"))
					level--;
				else if (level == depth && tag.Value == "<TR>")
					spans.Add(0);
				else if (level == depth)
				{
					Match span = Regex.Match(tag.Value, "colspan=\"(\\d+)\"");
					spans[spans.Count - 1] += span.Success ? int.Parse(span.Groups[1].Value) : 1;
				}
			}
			return spans;
		}

		[Fact]
		public void FormLevelLaysEveryKindOfChildInRowsOfOneWidth()
		{
			// Uses each child kind of attributes once or more: rows, a rectangle, columns, a blank
			// label, a data label, an image action and a variable with a prompt.
			DktParmRequestParameters parameters = Host.Parameters(@"<level name='Emp' type='ProcedureView'>
	<layout columnsDependant='true'><attributes>
		<row name='&lt;default&gt;' description='Period'><label description='From'/><variable name='From'/><variable name='To' description='To'/></row>
		<row><variable name='Solo' description='Solo'/></row>
		<row><label description='Only'/><label description='labels'/></row>
		<rectangle description='Box'><attribute name='Dept' description='Dept'/></rectangle>
		<columns><column width='30%'><variable name='A' description='A'/></column><column><variable name='B'/></column></columns>
		<label description=' '/>
		<label description='Total' descriptionData='9' nameData='Sum'/>
		<action name='Go' controlType='Image' image='go.gif'/>
		<variable name='Who' description='Who'/>
		<row descriptionData='x'><label description='Lone'/><variable name='V' description='V'/></row>
	</attributes></layout>
	<prompts><prompt control='Who' image='p.gif'/></prompts>
</level>");
			string table = Host.RequestTable(parameters);

			List<int> spans = RowSpans(table, 2);
			Assert.Equal(11, spans.Count);
			// Each row two tables deep must add up to four columns, whatever its children.
			Assert.All(spans, span => Assert.Equal(4, span));
			// A text block never directly follows a closed cell or a row start, so each one sits
			// inside a cell of its own.
			Assert.DoesNotMatch(@"(</TD>|<TR>)\s*<TEXTBLOCK", table);
			// Category and label text blocks share one counter, giving CategoryText1, LabelText2
			// and LabelText5. The data label is named txt plus its nameData and shows its
			// descriptionData. The prompt image is named imgPrompt plus the control, and its event
			// is 'Prompt' plus the control.
			InOrder(table, "<TD  colspan=\"4\" class=\"cCat\">", "<TEXTBLOCK name=\"CategoryText1\" class=\"cCatText\">Period</TEXTBLOCK>",
				"<TEXTBLOCK name=\"LabelText2\" class=\"cLabel\">From</TEXTBLOCK>", "<VARIABLE name=\"From\"", "<VARIABLE name=\"To\"",
				"<TD  colspan=\"3\" class=\"cAttCell\">", "<VARIABLE name=\"Solo\"",
				"Only", "<TD  colspan=\"3\">", "<TD class=\"cLabelCell\">", "labels",
				"<FIELDSET class=\"cRect\"><LEGEND>Box</LEGEND>", "<ATTRIBUTE name=\"Dept\"", "</FIELDSET>",
				"width='30%'", "<VARIABLE name=\"A\"", "<VARIABLE name=\"B\"",
				"<TEXTBLOCK name=\"LabelText5\" class=\"cLabel\"> </TEXTBLOCK>",
				"<TEXTBLOCK name=\"txtSum\" class=\"cData\">9</TEXTBLOCK>",
				"<IMAGE name=\"imgGo\"", "<VARIABLE name=\"Who\"", "<IMAGE name=\"imgPrompt" + "Who\" class=\"cPrompt\" Event=\"'PromptWho'\" Source=\"p.gif\"/>");
			// The label whose description is a single space is the only one in EmptyLabels. Its
			// node carries the internalName that was written to the output.
			XmlNode blank = Assert.Single(parameters.EmptyLabels.ToArray()) as XmlNode;
			Assert.Equal("LabelText5", Global.AttributeValue(blank, "internalName"));
		}

		[Fact]
		public void SecurityBlockCallsContextVariablesAndTheCheckWhereTheTypeNeedsIt()
		{
			// A ProcedureView on Web loads the Web context variables. It then calls the check with
			// &Mode from the security parameters and calls NotAuthorized when the check fails.
			Assert.Equal("\r\n\t// Context Variables Initialization.\r\n\tLoadWeb.Call(&WebCtx)\r\n"
				+ "\r\n\t// Security Control.\r\n\tChk.Call(&Pgmname, &Mode, &IsAuthorized)\r\n"
				+ "\tIf &IsAuthorized = Boolean.False\r\n\t\tNoAuth.Call(&Pgmname)\r\n\tEndif\r\n",
				Security(Host.Settings, Global.ObjType.ProcedureView, Global.Platform.Web));
			// A blank parameters setting drops the middle argument from the check call.
			Assert.Contains("\tChk.Call(&Pgmname, &IsAuthorized)\r\n",
				Security(Host.Settings.Replace("&amp;Mode", " "), Global.ObjType.ProcedureView, Global.Platform.Web));
			// A WorkWithView on Win gets only the Win context variables and no security check.
			Assert.Equal("\r\n\t// Context Variables Initialization.\r\n\tLoadWin.Call(&WinCtx)\r\n",
				Security(Host.Settings, Global.ObjType.WorkWithView, Global.Platform.Win));
		}

		private static string Security(string settings, Global.ObjType type, Global.Platform platform)
		{
			GlobalConfigGeneral.FromXml(LoadXml(settings));
			Template template = TemplatesClassesFactory.GetTemplateInstance("SecurityBlock");
			template.SetProperty("ObjType", type);
			template.SetProperty("Platform", platform);
			return Host.Render(template);
		}

		private static XmlDocument LoadXml(string xml)
		{
			XmlDocument document = new XmlDocument();
			document.LoadXml(xml);
			return document;
		}

		[Fact]
		public void ScriptAreaWritesItsTextBlockThenTheRunScriptVariable()
		{
			Assert.Equal("<TEXTBLOCK name=\"htmScript\" class=\"\"></TEXTBLOCK> \r\n<VARIABLE name=\"RunScript\" class=\"\" ControlType=\"Run Javascript\"/>\r\n",
				Host.Render(TemplatesClassesFactory.GetTemplateInstance("JavascriptForm")));
		}

		[Fact]
		public void LayoutHelperWalksTheMarkersAndChangesElementsById()
		{
			// Adds width 50% to the main table to show that ForzeExpandWebFormId replaces it with
			// width and height of 100%. The change of class for a missing id leaves the output as
			// it was and raises nothing.
			GlobalParameterRequestConfig.FromXml(LoadXml(Host.Settings.Replace("class=\"\"cMain\"\"", "class=\"\"cMain\"\" width=\"\"50%\"\"")));
			TemplateHelperWebForm helper = new TemplateHelperWebForm();
			helper.OpenWebForm();
			helper.ChangeClassWebFormId("MainTable", "cOther");
			helper.ForzeExpandWebFormId("MainTable");
			helper.ChangeClassWebFormId("Missing", "cNone");

			List<string> walk = new List<string>();
			TemplateHelperWebFormResult element;
			do
			{
				// Each result carries the markup between the previous marker and this one, named
				// by the marker it stops at. The walk ends at WebForm_FormEnd, whose text is the
				// closing of the table.
				element = helper.NextWebFormElement();
				walk.Add(element.ElementType + ":" + element.HtmlPrevious);
			} while (element.ElementType != TemplateElementType.WebForm_FormEnd);

			Assert.Equal(new string[] {
				"ParameterForm:<TABLE id=\"MainTable\" class=\"cOther\" width=\"100%\" height=\"100%\">[", "TableSeparator:][",
				"ViewerProgramName:][", "BottomImageActions:][", "BottomActionButtons:][", "CombosActions:][",
				"ErrorViewer:][", "WebForm_FormEnd:]</TABLE>" }, walk);
		}
	}
}
