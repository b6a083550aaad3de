/*
 * Type helpers for XAML: element tags with namespace prefixes, namespace maps, name lookup among
 * loaded assemblies, and wrapping objects in ElementIdentifier.
 */
using System.Collections.ObjectModel;
using Uno.UI.HotDesign.Xaml;

namespace Uno.UI.HotDesign.Messages;

public static class TypeExtensions
{
	private const string DefaultXamlNamespace = "Microsoft.UI.Xaml";

	public static string GetElementXaml(this Type type, IReadOnlyDictionary<string, string>? namespaces, out IReadOnlyDictionary<string, string> elementNamespaces)
	{
		var xmlns = $"using:{type.Namespace}";
		// Given namespaces are kept only if they already hold this type's xmlns, otherwise
		// replaced, never merged. For RatingControl with none given, the map becomes "local" to
		// "using:StoriesShell" and the result is "<local:RatingControl />". For ContentControl the
		// map is empty and the result is "<ContentControl />".
		elementNamespaces = namespaces?.Values.Contains(xmlns) == true ? namespaces : type.GetNamespaceDictionaryForType();
		var prefix = elementNamespaces.FirstOrDefault(p => p.Value == xmlns).Key;

		return prefix is null ? $"<{type.Name} />" : $"<{prefix}:{type.Name} />";
	}

	public static IReadOnlyDictionary<string, string> GetNamespaceDictionaryForType(this Type type)
		=> type.Namespace?.StartsWith(DefaultXamlNamespace, StringComparison.Ordinal) == true
			? ReadOnlyDictionary<string, string>.Empty
			: new Dictionary<string, string> { ["local"] = $"using:{type.Namespace}" };

	public static Type? GetTypeFromTypeName(this string typeName)
		=> Type.GetType(
			typeName,
			assemblyName => AppDomain.CurrentDomain.GetAssemblies().FirstOrDefault(a => a.GetName().Name == assemblyName.Name),
			typeResolver: null,
			throwOnError: false);

	public static ElementIdentifier? ToElementIdentifier(this object? value)
		=> value is null ? null : new ElementIdentifier(value);
}
