/*
 * One toolbox entry. Element type, XAML snippet and display name are required; Tab defaults to
 * Standard and Category to Common.
 */
namespace Uno.UI.HotDesign.Models;

public sealed class ToolboxItem
{
	public ToolboxTab Tab { get; init; }

	public required Type ElementType { get; init; }

	public required string Xaml { get; init; }

	public string? StyleKey { get; init; }

	public IReadOnlyDictionary<string, string>? XamlNamespaces { get; init; }

	public ToolboxItemCategory Category { get; init; }

	public string? Grouping { get; init; }

	public bool? FromToolboxItemAttribute { get; init; }

	public required string DisplayName { get; init; }
}
