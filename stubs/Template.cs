// Stand-in for the host IDE's SDK: the pattern engine's template base and the interfaces that
// the compiled templates implement. The host's engine is not here; this one only renders.
using System;
using System.IO;
using Artech.Helper;

namespace Artech.TemplateEngine
{
	public interface ITemplateInterface
	{
		PropertyTable PropertiesObject { get; set; }
		void CreateEmptyPropertiesTable();
		void RenderCode(TextWriter writer);
		void DisposeDomain();
	}

	public interface ITemplateInfoInterface
	{
		string DirectoryName { get; set; }
		string LanguageString { get; set; }
		string Description { get; set; }
		string TargetLanguage { get; set; }
	}

	public interface IMainTemplateInterface
	{
		bool IsMainTemplate { get; }
	}

	[Serializable]
	public abstract class Template
	{
		protected TextWriter Response;
		protected bool m_NewLinePending;

		public int IndentLevel { get; set; }

		/// <summary>
		/// Writes the value's text; null writes nothing.
		/// </summary>
		public void Write(TextWriter writer, object value)
		{
			writer.Write(value);
		}

		/// <summary>
		/// Sets the template's public property of that name.
		/// </summary>
		public void SetProperty(string name, object value)
		{
			GetType().GetProperty(name).SetValue(this, value);
		}

		/// <summary>
		/// Renders the template into response, which becomes its Response, so nested templates
		/// rendered into Response follow in the same output.
		/// </summary>
		public void Render(TextWriter response, ref bool newLinePending)
		{
			Response = response;
			m_NewLinePending = newLinePending;
			((ITemplateInterface)this).RenderCode(response);
			newLinePending = m_NewLinePending;
		}
	}
}
