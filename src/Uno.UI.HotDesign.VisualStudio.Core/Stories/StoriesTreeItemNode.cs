/*
 * Selectable stories tree node flagged as an item node, with read-only state passed through from
 * its Story.
 */
namespace Uno.UI.HotDesign.Stories;



internal sealed class StoriesTreeItemNode : BaseSelectbleStoriesTreeNode
{
	/// <inheritdoc />
	public override bool IsReadOnlyStory => Story.IsReadOnlyStory;

	/// <inheritdoc />
	public override bool IsItemNode { get; } = true;
}
