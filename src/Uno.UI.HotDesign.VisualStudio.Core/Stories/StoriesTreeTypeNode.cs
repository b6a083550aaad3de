/*
 * Selectable stories tree node that overrides nothing and declares only an empty public
 * parameterless constructor.
 */
namespace Uno.UI.HotDesign.Stories;

internal sealed class StoriesTreeTypeNode : BaseSelectbleStoriesTreeNode
{
	public StoriesTreeTypeNode() { }
}
