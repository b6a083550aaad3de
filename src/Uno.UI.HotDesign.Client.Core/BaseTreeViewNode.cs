/*
 * Tree node that keeps search highlighting and visibility for itself and its children.
 * UpdateSearchTerm runs top-down, splitting each name around the first match and passing the match
 * down as ancestor state. UpdateVisible must come after it and runs bottom-up, so a parent sees
 * its children's new visibility. Visibility changes are queued in one list shared by all nodes and
 * raise IsVisibleChanged only when FlushVisibilityEvents is called.
 */
using CommunityToolkit.Mvvm.ComponentModel;

namespace Uno.UI.HotDesign.Client.Core;

public abstract partial class BaseTreeViewNode : ObservableObject
{
	/// <summary>
	/// Static, so shared by every node of every tree; a node appears at most once until the next
	/// flush.
	/// </summary>
	private static readonly List<BaseTreeViewNode> _pendingVisibilityEvents = [];

	private bool _hasSearchTerm;
	private bool _matched;
	private bool _ancestorMatched;

	[ObservableProperty]
	private bool _isExpanded;

	[ObservableProperty]
	private bool _isSelected;

	[ObservableProperty]
	private bool _isVisible = true;

	[ObservableProperty]
	private string _displayNamePrefix = string.Empty;

	[ObservableProperty]
	private string _displayNameMatch = string.Empty;

	[ObservableProperty]
	private string _displayNameSuffix = string.Empty;

	public event EventHandler? IsVisibleChanged;

	public bool IsSelectable { get; set; } = true;

	public IReadOnlyList<BaseTreeViewNode> ChildNodes { get; set; } = [];

	public abstract string DisplayName { get; }

	partial void OnIsVisibleChanged(bool value)
	{
		if (!_pendingVisibilityEvents.Contains(this))
		{
			_pendingVisibilityEvents.Add(this);
		}
	}

	public void UpdateSearchTerm(string term, bool ancestorMatched)
	{
		var name = DisplayName;
		// With name "Five stars" and term "STAR", index is 5: prefix "Five ", match "star", suffix
		// "s", keeping the name's casing. An empty term puts the whole name in the prefix.
		var index = string.IsNullOrEmpty(term) ? -1 : name.IndexOf(term, StringComparison.OrdinalIgnoreCase);

		_hasSearchTerm = !string.IsNullOrEmpty(term);
		_matched = index >= 0;
		_ancestorMatched = ancestorMatched;
		DisplayNamePrefix = _matched ? name[..index] : name;
		DisplayNameMatch = _matched ? name.Substring(index, term.Length) : string.Empty;
		DisplayNameSuffix = _matched ? name[(index + term.Length)..] : string.Empty;

		foreach (var child in ChildNodes)
		{
			child.UpdateSearchTerm(term, ancestorMatched || _matched);
		}
	}

	public void UpdateVisible()
	{
		foreach (var child in ChildNodes)
		{
			child.UpdateVisible();
		}

		// Children are updated first, so a parent stays visible when any descendant matches.
		IsVisible = !_hasSearchTerm || _matched || _ancestorMatched || ChildNodes.Any(c => c.IsVisible);
	}

	public static void FlushVisibilityEvents()
	{
		// Copying then clearing lets handlers that change visibility queue into a fresh list
		// rather than the one being walked.
		var nodes = _pendingVisibilityEvents.ToArray();
		_pendingVisibilityEvents.Clear();

		foreach (var node in nodes)
		{
			node.IsVisibleChanged?.Invoke(node, EventArgs.Empty);
		}
	}

	public void ResetNodeSelection()
	{
		IsSelected = false;

		foreach (var child in ChildNodes)
		{
			child.ResetNodeSelection();
		}
	}
}
