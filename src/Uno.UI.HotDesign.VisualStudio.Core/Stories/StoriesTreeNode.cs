/*
 * Concrete, unsealed node that adds no members to BaseStoriesTreeNode and uses its behaviour
 * unchanged.
 */
namespace Uno.UI.HotDesign.Stories;


internal class StoriesTreeNode : BaseStoriesTreeNode { }
