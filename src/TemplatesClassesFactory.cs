/*
 * Creates a new template object from its name by exact, case-sensitive comparison against five
 * known names. Any other name, including null, returns null.
 */
using System;

namespace Artech.TemplateEngine
{
    [Serializable]
    public class TemplatesClassesFactory
    {
        /// <summary>
        /// Because this constructor is private, callers use only the static GetTemplateInstance
        /// method.
        /// </summary>
        TemplatesClassesFactory()
        {
        }

        public static Template GetTemplateInstance(string templateName)
        {
            if (templateName == "ParameterWebForm")
                return new ParameterWebForm();
            else if (templateName == "ParameterForm")
                return new ParameterForm();
            else if (templateName == "ParameterFormLevel")
                return new ParameterFormLevel();
            else if (templateName == "SecurityBlock")
                return new SecurityBlock();
            else if (templateName == "JavascriptForm")
                return new JavascriptForm();
            else
                return null;
        }
    }
}
