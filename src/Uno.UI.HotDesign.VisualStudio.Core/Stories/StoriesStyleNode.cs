/*
 * Selectable stories tree node whose only change is that IsStyleNode is always true.
 */
namespace Uno.UI.HotDesign.Stories;

internal sealed class StoriesStyleNode : BaseSelectbleStoriesTreeNode
{
	/// <inheritdoc />
	public override bool IsStyleNode { get; } = true;
}
