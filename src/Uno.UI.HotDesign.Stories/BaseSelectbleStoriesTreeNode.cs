/*
 * Tree node that stands for a single story and exposes that story's type name, style key and tab.
 */
using Uno.UI.HotDesign.Models;

namespace Uno.UI.HotDesign.Stories;

internal class BaseSelectbleStoriesTreeNode : BaseStoriesTreeNode
{
	public required StoriesItem Story { get; init; }

	/// <summary>
	/// A node with children shows its own Name, while a leaf shows the story's display name.
	/// </summary>
	public override string DisplayName => ChildNodes.Any() ? Name : Story.DisplayName;

	public string StoryTypeFullName => Story.FullyQualifiedStoryTypeName;

	public string StoryStyleName => Story.StyleKey;

	public StoriesTab StoriesTab => Story.StoriesTab;
}
