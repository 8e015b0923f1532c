/*
 * Writes generated source text to a writer for a security block, driven by two settings, ObjType
 * and Platform, held in the m_Properties table. RenderCode first emits one load call per context
 * variable that the global configuration lists for the Platform. Then, only if the ObjType needs
 * security on start, it emits a call to the "Check" program and an If block that calls the
 * "NotAuthorized" program when the check fails. Both properties should be set before RenderCode
 * runs, because it reads them through the table.
 */
#region-------- Using directives ------------
using System;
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
    public class SecurityBlock : Template, ITemplateInterface, ITemplateInfoInterface
	{
		#region----- Class data members definitions ------

		/// <summary>
		/// These fields are static, so the instance property setters below change the values seen
		/// by every SecurityBlock.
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
		public SecurityBlock()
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

        [System.ComponentModel.Description("")]
        public virtual Global.ObjType ObjType
        {
            // RenderCode reads this value to decide whether the security section is written at
            // all.
            get { return (Global.ObjType)(this.m_Properties["ObjType"]); }
            set { this.m_Properties["ObjType"] = value; }
        }
        [System.ComponentModel.Description("")]
        public virtual Global.Platform Platform
        {
            // RenderCode passes this value to the configuration to pick which context variables to
            // load.
            get { return (Global.Platform)(this.m_Properties["Platform"]); }
            set { this.m_Properties["Platform"] = value; }
        }

		#endregion
		#region----- Public Methods -----

        /// <summary>
        /// The keys "ObjType" and "Platform" must match the strings used by the property accessors
        /// above. Each call builds a new table, both from the field initializer and from
        /// CreateEmptyPropertiesTable.
        /// </summary>
        private static PropertyTable CreatePropertiesTable()
        {
            PropertyTable pt = new PropertyTable();
            pt.Properties.Add(new PropertySpec("ObjType", typeof(Global.ObjType), "", ""));
            pt.Properties.Add(new PropertySpec("Platform", typeof(Global.Platform), "", ""));
            return pt;
        }


		#pragma warning disable 109
		/// <summary>
		/// Creates an empty properties table
		/// </summary>
        public virtual void CreateEmptyPropertiesTable()
        {
            // Swapping in a new table drops any ObjType or Platform values set earlier.
            m_Properties = CreatePropertiesTable();
        }


		/// <summary>
		/// Render Definition
		/// </summary>
		/// <param name="writer">Template resulted code render writer</param>
		public virtual void RenderCode(System.IO.TextWriter writer)
		{
            // The flag writes the heading comment only before the first context variable, so when
            // none are configured this section produces no output.
            bool bFirstCV = true;
            foreach (System.Xml.XmlNode cv in GlobalConfigGeneral.Config.ContextVariables(this.Platform))
            {
                if (bFirstCV)
                {
                    Write(writer,"\r\n\t");
                    Write(writer,"// Context Variables Initialization.\r\n");
                    bFirstCV = false;
                }
                Write(writer,"\t");
                // Each configuration node needs LoadProcedure and Name children; for example
                // LoadProcedure "LoadCtx" and Name "&Ctx" produce the line tab,
                // LoadCtx.Call(&Ctx).
                Write(writer, cv.SelectSingleNode("LoadProcedure").InnerText);
                Write(writer, ".Call(");
                Write(writer, cv.SelectSingleNode("Name").InnerText);
                Write(writer, ")\r\n");
            }

            if (Global.NeedSecurityOnStart(this.ObjType))
            {
                Write(writer, "\r\n\t");
                Write(writer, "// Security Control.\r\n");
                string param = Global.SecurityParameters();
                // An empty parameter string selects the shorter call form. Otherwise the
                // parameters go between &Pgmname and &IsAuthorized, so "&A, &B" yields
                // Check-program.Call(&Pgmname, &A, &B, &IsAuthorized).
                if (param != "")
                {
                    Write(writer, "\t");
                    Write(writer,Global.SecurityPgmName("Check"));
                    Write(writer, ".Call(&Pgmname, ");
                    Write(writer,param);
                    Write(writer, ", &IsAuthorized)\r\n");
                }
                else
                {
                    Write(writer, "\t");
                    Write(writer, Global.SecurityPgmName("Check"));
                    Write(writer, ".Call(&Pgmname, &IsAuthorized)\r\n");
                }
                Write(writer, "\t");
                // The emitted If block relies on &IsAuthorized having been filled by the check
                // call written just above it.
                Write(writer, "If &IsAuthorized = Boolean.False\r\n\t\t");
                Write(writer, Global.SecurityPgmName("NotAuthorized"));
                Write(writer, ".Call(&Pgmname)\r\n\tEndif\r\n");
            }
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
