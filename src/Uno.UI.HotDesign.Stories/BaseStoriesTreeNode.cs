/*
 * Base stories tree node whose observable Children collection is copied into the inherited
 * ChildNodes whenever it changes.
 */
using CommunityToolkit.Mvvm.ComponentModel;
using CommunityToolkit.Mvvm.Input;
using Uno.UI.HotDesign.Client.Core;
using Uno.UI.HotDesign.Models;

namespace Uno.UI.HotDesign.Stories;

internal partial class BaseStoriesTreeNode : BaseTreeViewNode
{
	public string Name { get; set; } = string.Empty;

	[ObservableProperty]
	private IReadOnlyCollection<BaseStoriesTreeNode> _children = [];

	/// <summary>
	/// Called by the generated Children setter; the spread copies the new items into ChildNodes.
	/// </summary>
	partial void OnChildrenChanged(IReadOnlyCollection<BaseStoriesTreeNode> value)
		=> ChildNodes = [.. value];

	/// <summary>
	/// Stays false unless a subclass overrides it.
	/// </summary>
	public virtual bool IsStyleNode { get; }

	public virtual bool IsItemNode { get; }

	public virtual bool IsReadOnlyStory => false;

	public override string DisplayName => Name;
}
