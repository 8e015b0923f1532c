// Does the host's part and no more: builds the model, the pattern instance and its element from
// the files, takes the templates from the factory, sets their properties and renders them.
using System;
using System.IO;
using Artech.Architecture.Common.Objects;
using Artech.Packages.Patterns.Objects;
using Artech.TemplateEngine;
using PuntoExe.Patterns.PXParameterRequest;
using PuntoExe.Patterns.PXTools.Helper;

namespace Example
{
	public static class Program
	{
		public static int Main(string[] args)
		{
			if (args.Length < 1)
			{
				Console.Error.WriteLine("usage: Example <instance.xml> [settings.xml]");
				return 2;
			}
			KBModel model = new KBModel();
			if (args.Length > 1)
				model.PatternSettings[PXParameterRequestSettings.PatternName] = File.ReadAllText(args[1]);
			PatternInstance instance = new PatternInstance(model, File.ReadAllText(args[0]));
			PatternInstanceElement element = new PatternInstanceElement("/instance/level[1]");
			bool newLinePending = false;

			Template webForm = TemplatesClassesFactory.GetTemplateInstance("ParameterWebForm");
			webForm.SetProperty("Instance", instance);
			webForm.SetProperty("Element", element);
			webForm.Render(Console.Out, ref newLinePending);
			Console.WriteLine();

			Template security = TemplatesClassesFactory.GetTemplateInstance("SecurityBlock");
			security.SetProperty("ObjType", PXParameterRequestInstance.Load(instance).GetElement<LevelElement>(element).Type);
			security.SetProperty("Platform", Global.Platform.Web);
			security.Render(Console.Out, ref newLinePending);
			Console.WriteLine();
			return 0;
		}
	}
}
