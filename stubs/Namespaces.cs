// Stand-in for the host IDE's SDK: namespaces that the templates import and use nothing from.
// A referenced assembly shows a namespace only through a type in it, so each holds an empty
// internal one.
namespace Artech.Template.Base
{
	internal static class NamespaceMarker
	{
	}
}

namespace Artech.Genexus.Common.Objects
{
	internal static class NamespaceMarker
	{
	}
}

namespace Artech.Genexus.Common.Parts.SDT
{
	internal static class NamespaceMarker
	{
	}
}
