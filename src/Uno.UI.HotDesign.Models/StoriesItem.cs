/*
 * Immutable description of one story: type names, XAML and style, namespaces, tab, categories and
 * flags. Only HideType and CustomTypeName can be set after construction, through init.
 */
namespace Uno.UI.HotDesign.Models;

public sealed class StoriesItem(
	string fullyQualifiedStoryTypeName,
	string storyName,
	string fullyQualifiedControlTypeName,
	string? xaml,
	string? styleKey,
	IReadOnlyDictionary<string, string>? namespaces,
	StoriesTab storiesTab,
	string? categoryName,
	string? subCategoryName,
	bool isFixedAppStory = false,
	bool isBuiltinControl = false,
	string? propertyTypeName = null,
	bool isReadOnlyStory = false,
	bool hideStyle = false,
	bool isToolBoxStory = false,
	bool isAppStory = false)
{
	public string FullyQualifiedStoryTypeName { get; } = fullyQualifiedStoryTypeName;

	/// <summary>
	/// Holds the storyName argument.
	/// </summary>
	public string DisplayName { get; } = storyName;

	public string FullyQualifiedControlTypeName { get; } = fullyQualifiedControlTypeName;

	public string? Xaml { get; } = xaml;

	public string? StyleKey { get; } = styleKey;

	public IReadOnlyDictionary<string, string>? Namespaces { get; } = namespaces;

	public StoriesTab StoriesTab { get; } = storiesTab;

	public string? CategoryName { get; } = categoryName;

	public string? SubCategoryName { get; } = subCategoryName;

	/// <summary>
	/// Holds the isFixedAppStory argument.
	/// </summary>
	public bool IsLayoutControl { get; } = isFixedAppStory;

	public bool IsBuiltinControl { get; } = isBuiltinControl;

	public string? PropertyTypeName { get; } = propertyTypeName;

	public bool IsReadOnlyStory { get; } = isReadOnlyStory;

	public bool HideStyle { get; } = hideStyle;

	public bool IsToolBoxStory { get; } = isToolBoxStory;

	public bool IsAppStory { get; } = isAppStory;

	public bool HideType { get; init; }

	public string? CustomTypeName { get; init; }
}
