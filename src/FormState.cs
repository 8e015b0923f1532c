namespace PuntoExe.Patterns.PXParameterRequest.Helpers
{
	/// <summary>
	/// State of the form being generated, handed from level to level; the templates read none of
	/// it.
	/// </summary>
	public class FormState
	{
	}
}
