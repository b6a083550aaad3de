/*
 * Builds a control story from a toolbox item, returning the item's category as both its index and
 * its sub-index.
 */
using Uno.UI.HotDesign.Models;

namespace Uno.UI.HotDesign.Stories;

internal static class ToolboxItemExtensions
{
	internal static (StoriesItem Story, int Index, int SubIndex) CreateToolboxStory(this ToolboxItem item)
	{
		var isToolbox = item.Tab == ToolboxTab.Standard;
		var targetTypeName = item.ElementType.AssemblyQualifiedName ?? string.Empty;
		var displayName = item.GetToolBoxDisplayName();
		var storyViewFullyQualifiedType = item.ElementType.AssemblyQualifiedName ?? string.Empty;
		// Design-time prefixes are stripped from the item's XAML before it is stored on the story.
		var xaml = item.Xaml.RemoveDesignTimePrefixes();
		var styleKey = item.StyleKey;
		var xamlNamespaces = item.XamlNamespaces;
		var tab = StoriesTab.ControlStories;
		// Standard-tab items use Standard as their category and their own category as a group;
		// other items use their own category and have no group.
		var categoryName = isToolbox ? ToolboxTab.Standard.GetDescription() : item.Category.GetDescription();
		var group = isToolbox ? item.Category.GetDescription() : null;
		// Only Standard-tab items without a grouping become fixed stories.
		var isFixedAppStory = isToolbox && string.IsNullOrEmpty(item.Grouping);
		// The presenter type is set only when the item comes from a toolbox attribute.
		var presenterType = item.FromToolboxItemAttribute == true ? item.DisplayName : null;

		var story = new StoriesItem(
			targetTypeName,
			displayName,
			storyViewFullyQualifiedType,
			xaml,
			styleKey,
			xamlNamespaces,
			tab,
			categoryName,
			group,
			isFixedAppStory,
			isToolbox,
			presenterType,
			isToolBoxStory: true,
			isAppStory: true);

		return (story, (int)item.Category, (int)item.Category);
	}

	/// <summary>
	/// A Story subtype whose display name equals its type name is shown as "Default".
	/// </summary>
	internal static string GetToolBoxDisplayName(this ToolboxItem item)
		=> item.ElementType.IsAssignableTo(typeof(Story)) && item.DisplayName == item.ElementType.Name
		? "Default"
		: item.DisplayName;
}
