/*
 * Flattens node trees depth-first, each node before its children, whatever its visibility.
 */
namespace Uno.UI.HotDesign.Stories.Extensions;

public static class TreeViewNodeExtensions
{
	public static IReadOnlyList<BaseTreeViewNode> Flatten(this IEnumerable<BaseTreeViewNode> roots)
		=> [.. roots.SelectMany(root => root.ChildNodes.Flatten().Prepend(root))];
}
