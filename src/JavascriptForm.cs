#region-------- Using directives ------------
using System;
using System.Collections.Generic;
using Artech.Helper;
using Artech.Architecture.Common;
using Artech.Genexus.Common;
using Artech.Genexus.Common.Helpers;
using PuntoExe.Patterns.PXTools.Helper;
#endregion-------- Using directives ------------

namespace Artech.TemplateEngine
{
	/// <summary>
	/// Template Generator Class
	/// </summary>
	[Serializable]
    public class JavascriptForm : Template, ITemplateInterface, ITemplateInfoInterface
	{
		#region----- Class data members definitions ------

		/// <summary>
		/// Static like the other fields, so assigning through any JavascriptForm instance changes
		/// the value for all of them; the description text is the same as SecurityBlock's.
		/// </summary>
		static string myDirectoryName = @"P:\Patterns\PuntoExe\5.0\for XTilo\DktCompiler\PXParameterRequest\";
        public static string myLanguageString = @"C#";
        public static string myDescription = @"Security Block for Objects";
        public static string myTargetLanguage = @"GX";

		#endregion

		#region----- Protected data field definitions -----

		protected PropertyTable m_Properties = CreatePropertiesTable();

		#endregion
		#region----- Constructors -------------------
		/// <summary>
		/// Constructor
		/// </summary>
		public JavascriptForm()
		{
		}
		#endregion

		#region----- Properties -----

		/// <summary>
		/// Template Directory Name
		/// </summary>
        public virtual string DirectoryName
        {
            get { return myDirectoryName; }
            set { myDirectoryName = value; }
        }

		/// <summary>
		/// Template Language
		/// </summary>
        public virtual string LanguageString
        {
            get { return myLanguageString; }
            set { myLanguageString = value; }
        }

        /// <summary>
        /// Template Description
        /// </summary>
        public virtual string Description
        {
            get { return myDescription; }
            set { myDescription = value; }
        }

        /// <summary>
        /// Template Target Language
        /// </summary>
        public virtual string TargetLanguage
        {
            get { return myTargetLanguage; }
            set { myTargetLanguage = value; }
        }

		/// <summary>
		/// This property holds the properties table associated with the template which are defined in <CodeGeneratorTemplate> element of the manifest.
		/// </summary>
		public virtual PropertyTable PropertiesObject
		{
			get 
			{
				return m_Properties;
			}
			set 
			{
				m_Properties = value;
			}
        }
		#endregion
		#region----- Template Properties -----

		#endregion
		#region----- Public Methods -----

        /// <summary>
        /// This template declares no properties, so the table it renders from is always empty.
        /// </summary>
        private static PropertyTable CreatePropertiesTable()
        {
            return new PropertyTable();
        }


		#pragma warning disable 109
		/// <summary>
		/// Creates an empty properties table
		/// </summary>
        public virtual void CreateEmptyPropertiesTable()
        {
            m_Properties = CreatePropertiesTable();
        }


		/// <summary>
		/// Render Definition
		/// </summary>
		/// <param name="writer">Template resulted code render writer</param>
		public virtual void RenderCode(System.IO.TextWriter writer)
		{
            // textBlock.
            Write(writer, PXTForm.TextBlock("htmScript","","")); Write(writer," \r\n");
            // A fresh dictionary is built on each render, so the ControlType setting never carries
            // over between calls.
            System.Collections.Generic.Dictionary<string, object> varProps 
                = new System.Collections.Generic.Dictionary<string, object>();
            varProps["ControlType"] = "Run Javascript";
            // The text block is written before the "RunScript" variable, so the script area
            // appears ahead of the control that runs it in the emitted form; passing null as the
            // control info leaves its layout to WebForm.Variable.
            Write(writer,WebForm.Variable("RunScript", "", (ControlInfo)null, varProps)); Write(writer,"\r\n"); //Rendering Web Variable...
		}

		#pragma warning restore 109

		#pragma warning disable 108, 1591
		/// <summary>
		/// Template Domain Disposal
		/// </summary>
		public virtual void DisposeDomain()
		{
        }

		#pragma warning restore 108, 1591
		#endregion
	}
}
