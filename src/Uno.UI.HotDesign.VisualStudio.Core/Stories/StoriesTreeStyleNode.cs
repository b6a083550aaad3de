/*
 * Selectable stories tree node that always reports IsStyleNode as true, matching
 * StoriesStyleNode's behaviour.
 */
namespace Uno.UI.HotDesign.Stories;

internal sealed class StoriesTreeStyleNode : BaseSelectbleStoriesTreeNode
{
	/// <inheritdoc />
	public override bool IsStyleNode { get; } = true;
}
