using System.Collections.Generic;
using System.Xml;
using Artech.Genexus.Common.Helpers;
using PuntoExe.Patterns.PXTools.Helper;

namespace PuntoExe.Patterns.PXParameterRequest.Helpers
{
	/// <summary>
	/// The level's prompts, each a prompt node naming the control it stands beside.
	/// </summary>
	public class PromptLists
	{
		private readonly Dictionary<string, XmlNode> prompts = new Dictionary<string, XmlNode>();

		public PromptLists(XmlNodeList promptNodes)
		{
			foreach (XmlNode prompt in promptNodes)
				prompts[Global.AttributeValue(prompt, "control")] = prompt;
		}

		public bool HasPrompt(XmlNode control)
		{
			return prompts.ContainsKey(Global.NodeName(control));
		}

		/// <summary>
		/// The prompt's image, which raises the event 'PromptCONTROL'.
		/// </summary>
		public string ToHtml(XmlNode control)
		{
			string name = Global.NodeName(control);
			return WebForm.Image("imgPrompt" + name, Global.AttributeValue(prompts[name], "image"),
				GlobalParameterRequestConfig.Config.Theme("Prompt"), "'Prompt" + name + "'");
		}
	}
}
