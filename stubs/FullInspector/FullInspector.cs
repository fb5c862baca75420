// Stand-in for the FullInspector namespace: the game imports it but uses none of its types, so it
// holds nothing but this marker. No inspector or serializer.
namespace FullInspector
{
	internal static class NamespaceMarker { }
}
