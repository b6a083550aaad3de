/*
 * Builds the Stories tool window's two trees, control stories and app stories, from a stories
 * response message, and filters them by a search term. ProcessMessage hands each
 * StoriesResponseMessage to ProcessStoriesResponseMessage. That method groups the items by
 * category, subcategory, type and style key into tree nodes, stores the root lists, and keeps a
 * flattened copy of every node so it can react to visibility changes. SyncStoryItems copies the
 * root lists into the bound collections. An interlocked gate makes overlapping requests collapse
 * into one extra pass. Search changes push the term into every root node and recompute the
 * no-result flags.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.ComponentModel;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;
using CommunityToolkit.Mvvm.ComponentModel;
using CommunityToolkit.Mvvm.Input;
using Microsoft.UI.Xaml;
using Microsoft.UI.Xaml.Input;
using Uno.UI.HotDesign.Client;
using Uno.UI.HotDesign.CommunityToolkit;
using Uno.UI.HotDesign.Logic.Abstractions;
using Uno.UI.HotDesign.Messages;
using Uno.UI.HotDesign.Models;
using Uno.UI.HotDesign.Stories.Extensions;

namespace Uno.UI.HotDesign.Stories;

[Microsoft.UI.Xaml.Data.Bindable]
internal sealed partial class StoriesViewModel(IAnalyticsService analytics) : BaseToolWindowViewModel
{
	/// <summary>
	/// Read only by SearchLostFocus, to report search terms.
	/// </summary>
	private IAnalyticsService _analytics = analytics;

	/// <summary>
	/// False when Stories is null or empty. It is raised both through Stories' change notification
	/// and explicitly after each sync.
	/// </summary>
	public bool AppStoriesEnabled => Stories != null && Stories.Count > 0;

	protected override Tools Tool => Tools.Stories;

	[ObservableProperty]
	[NotifyPropertyChangedFor(nameof(AppStoriesEnabled))]
	private IReadOnlyCollection<StoriesItem> _stories = [];

	[ObservableProperty]
	private ObservableCollection<BaseTreeViewNode> _controlStories = [];

	[ObservableProperty]
	private ObservableCollection<BaseTreeViewNode> _appStories = [];

	/// <summary>
	/// Root nodes per category. These are the source for syncing ControlStories and the nodes that
	/// search updates go to; _appStoriesData plays the same role for AppStories.
	/// </summary>
	private IReadOnlyList<BaseTreeViewNode> _controlStoriesData = [];

	private IReadOnlyList<BaseTreeViewNode> _appStoriesData = [];

	/// <summary>
	/// Flattened copy of every node in the tree. Each node that enters this list gets
	/// Item_IsVisibleChanged and each one that leaves loses it.
	/// </summary>
	private IReadOnlyList<BaseTreeViewNode> _shadowControlStories = [];

	private IReadOnlyList<BaseTreeViewNode> _shadowAppStories = [];

	[ObservableProperty]
	[NotifyPropertyChangedFor(nameof(HasNoResults))]
	[NotifyPropertyChangedFor(nameof(AppVisible))]
	private bool _controlsVisible;

	public bool AppVisible => !ControlsVisible;
	/// <summary>
	/// Only the visible tab's flag counts. With ControlsVisible true and NoControlsResultFound true
	/// the result is true, whatever NoTemplatesResultFound holds.
	/// </summary>
	public bool HasNoResults => (ControlsVisible && NoControlsResultFound) || (AppVisible && NoTemplatesResultFound);

	[ObservableProperty]
	[NotifyPropertyChangedFor(nameof(HasNoResults))]
	private bool _noControlsResultFound;

	private void VerifyResult()
	{
		// A null or empty term gives false through the lifted comparison. "No results" therefore
		// needs a typed term and no visible root node.
		NoControlsResultFound = SearchTerm?.Length > 0 &&
		    !ControlStories.Any(e => e.IsVisible);

		NoTemplatesResultFound = SearchTerm?.Length > 0 &&
		    !AppStories.Any(e => e.IsVisible);
	}

	[ObservableProperty]
	[NotifyPropertyChangedFor(nameof(HasNoResults))]
	private bool _noTemplatesResultFound;

	[ObservableProperty] private string _searchTerm = string.Empty;

	partial void OnSearchTermChanged(string value)
	{
		// Both trees get the term before visibility events are flushed once. The result flags are
		// then recomputed from the updated IsVisible values.
		var controlNodes = _controlStoriesData;
		for (var i = controlNodes.Count - 1; i >= 0; i--)
		{
			if (controlNodes[i] is { } node)
			{
				node.UpdateSearchTerm(value, false);
				node.UpdateVisible();
			}
		}

		var appNodes = _appStoriesData;
		for (var i = appNodes.Count - 1; i >= 0; i--)
		{
			if (appNodes[i] is { } node)
			{
				node.UpdateSearchTerm(value, false);
				node.UpdateVisible();
			}
		}

		BaseTreeViewNode.FlushVisibilityEvents();
		VerifyResult();
	}

	[RelayCommand]
	private void StoriesTabSelectedIndexChanged(int? selectedIndex)
	{
		if (selectedIndex != null)
		{
			// Index 1 shows the controls tree and any other index shows app stories. A null index
			// keeps the current tab but still rechecks the result flags.
			ControlsVisible = selectedIndex == 1;
		}

		VerifyResult();

	}

	/// <summary>
	/// Adds StoriesResponseMessage to the base names so that ProcessMessage's switch can receive
	/// it.
	/// </summary>
	public override string[] SupportedMessageNames => [
		..base.SupportedMessageNames,
		nameof(StoriesResponseMessage)
	];

	public override async Task ProcessMessage(IHotDesignMessage message)
	{
		// Base handling runs first, for every message, before the stories-specific case.
		await base.ProcessMessage(message);

		switch (message)
		{
			case StoriesResponseMessage storiesResponseMessage:
				await ProcessStoriesResponseMessage(storiesResponseMessage);
				break;

		}
	}

	private async Task ProcessStoriesResponseMessage(StoriesResponseMessage storiesResponse)
	{
		Stories = storiesResponse.Stories;

		// Items on the Controls tab feed the control tree, and items on the Stories tab feed the
		// app tree.
		var controlStories = GetRootNodesByCategory(Stories, StoriesTab.Controls);
		var appTemplates = GetRootNodesByCategory(Stories, StoriesTab.Stories);

		_controlStoriesData = await _controlStoriesData.UpdateReadOnlyAsync(controlStories.ToList());
		_appStoriesData = await _appStoriesData.UpdateReadOnlyAsync(appTemplates.ToList());

		var flatControlNodes = controlStories.Flatten();
		var flatAppNodes = appTemplates.Flatten();

		// Attaching the handler on insert and detaching it on removal means any node's visibility
		// change in either tree schedules a sync.
		_shadowControlStories = await _shadowControlStories.UpdateReadOnlyAsync(flatControlNodes,
			newItem => newItem.IsVisibleChanged += Item_IsVisibleChanged,
			removeItem => removeItem.IsVisibleChanged -= Item_IsVisibleChanged);

		_shadowAppStories = await _shadowAppStories.UpdateReadOnlyAsync(flatAppNodes,
			newItem => newItem.IsVisibleChanged += Item_IsVisibleChanged,
			removeItem => removeItem.IsVisibleChanged -= Item_IsVisibleChanged);

		await SyncStoryItems();
	}


	private async void Item_IsVisibleChanged(object? sender, EventArgs e)
	{
		await SyncStoryItems();
	}

	/// <summary>
	/// Set when a sync is requested while another is running, so that run repeats once it finishes.
	/// </summary>
	private bool _syncRequired;
	/// <summary>
	/// 0 means idle and 1 means a sync is running. It is switched with Interlocked so only one pass
	/// holds it.
	/// </summary>
	private int _syncInProgress;

	private async Task SyncStoryItems()
	{
		// If a sync already runs, this call only records the request. For example, a visibility
		// change raised during pass A marks _syncRequired, and A starts one more pass after
		// releasing the gate.
		if (Interlocked.CompareExchange(ref _syncInProgress, 1, 0) == 1)
		{
			_syncRequired = true;
			return;
		}

		try
		{
			// Cleared before the work so requests that arrive during this pass are kept, not lost.
			_syncRequired = false;
			await Task.Yield();
			ControlStories.SynchronizeFromShadowList(_controlStoriesData);
			AppStories.SynchronizeFromShadowList(_appStoriesData);
			OnPropertyChanged(nameof(AppStoriesEnabled));
			VerifyResult();

			// Reapplies the current term to the freshly synced nodes. That can raise visibility
			// changes which set _syncRequired and cause one more pass.
			OnSearchTermChanged(value: SearchTerm);
		}
		finally
		{
			Interlocked.Exchange(ref _syncInProgress, 0);
		}

		// Checked after the gate is released, so the recursive call can acquire it.
		if (_syncRequired)
		{
			await Task.Yield();
			await SyncStoryItems();
		}
	}

	/// <summary>
	/// Makes one root per CategoryName, falling back to the tab name when it is null. Its children
	/// are subcategory nodes, then type nodes, then the type-less nodes of items whose subcategory
	/// is blank.
	/// </summary>
	private static ObservableCollection<BaseStoriesTreeNode> GetRootNodesByCategory(
		IEnumerable<StoriesItem> stories,
		StoriesTab storiesTab)
	{
		ObservableCollection<BaseStoriesTreeNode> nextGroupingTree = [];

		var nodes = stories
			.Where(s => s.StoriesTab == storiesTab)
			.GroupBy(s => s.CategoryName ?? s.StoriesTab.ToString())
			.Select(tabGroup =>
			{
				return new StoriesTreeNode
				{
					IsExpanded = true,
					Name = tabGroup.Key,
					Children = GetSecondLevelWithSubCategory(tabGroup)
						.Concat(GetSecondLevelByType(tabGroup.Where(s => string.IsNullOrWhiteSpace(s.SubCategoryName))))
						.Concat(GetSecondLevelWithoutTypeLevel(tabGroup.Where(s => string.IsNullOrWhiteSpace(s.SubCategoryName))))
						.ToArray()
				};
			});

		foreach (var rootTree in nodes)
		{
			nextGroupingTree.Add(rootTree);
		}

		return nextGroupingTree;
	}

	/// <summary>
	/// One node per subcategory. Its children are built the same way as a category's: type nodes
	/// first, then nodes for HideType items.
	/// </summary>
	private static List<StoriesTreeNode> GetSecondLevelWithSubCategory(
		IEnumerable<StoriesItem> tabGroup)
	{
		return tabGroup
			.Where(s => s.SubCategoryName != null)
			.GroupBy(s => s.SubCategoryName ?? s.StoriesTab.ToString())
			.Select(r =>
			{
				return new StoriesTreeNode
				{
					Name = r.Key,
					Children = GetSecondLevelByType(r)
						.Concat(GetSecondLevelWithoutTypeLevel(r))
						.ToArray()
				};
			}).ToList();
	}

	private static IReadOnlyCollection<BaseStoriesTreeNode> GetSecondLevelByType(
		IEnumerable<StoriesItem> tabGroup)
	{
		List<BaseStoriesTreeNode> controlNodes = [];

		controlNodes.AddRange(tabGroup
			.Where(e => !e.HideType)
			.GroupBy(s => s.CustomTypeName ?? s.FullyQualifiedControlTypeName.GetTypeFromTypeName()?.Name ?? s.FullyQualifiedControlTypeName)
			.Select(controlGroup =>
			{
				return new StoriesTreeTypeNode()
				{
					Story = CreateDefaultStoriesItem(controlGroup),
					IsExpanded = false,
					Name = controlGroup.Key,
					Children = GetStyleLevel(controlGroup), //default
				};
			})
			.OrderBy(e => e.DisplayName));

		return controlNodes;
	}

	private static IReadOnlyCollection<BaseStoriesTreeNode> GetSecondLevelWithoutTypeLevel(
		IEnumerable<StoriesItem> tabGroup)
	{
		List<BaseStoriesTreeNode> controlNodes = [];

		// HideType items skip the type level. They are grouped by style key and expanded straight
		// into style-level nodes, with single-node suppression turned off.
		controlNodes.AddRange(tabGroup
			.Where(e => e.HideType)
			.GroupBy(s => s.StyleKey ?? "Implicit Style")
			.SelectMany(e => GetStyleLevel(e, suppressSingleNode: false)));

		return controlNodes;
	}

	private static IReadOnlyCollection<BaseStoriesTreeNode> GetStyleLevel(IGrouping<string, StoriesItem> controlGroup,
		bool suppressSingleNode = true)
	{
		//Promote default when appropriate with styles.
		var controlGroupKey = controlGroup.Key;

		var visibleStyles = controlGroup
			.Where(e => !e.HideStyle)
			.ToGrouping(controlGroupKey);

		// With suppression on, a lone story with no style gets no children, so the parent node
		// stands alone. One default style puts the stories directly under the parent. Otherwise
		// each style key gets its own node.
		var visibleStyleChildren = suppressSingleNode && IsSingleStoryWithNoStyle(visibleStyles)
			? []
			: IsSingleDefaultStyleNode(visibleStyles)
				? PromoteStyleNodeChildren(visibleStyles)
				: GetStyleLevelTree(visibleStyles);

		var hiddenStylesGrouping = controlGroup
			.Where(e => e.HideStyle)
			.ToGrouping(controlGroupKey);

		// Items with HideStyle are always flattened, so they never get a style node of their own.
		var hiddenStyleChildren = PromoteStyleNodeChildren(hiddenStylesGrouping);

		var styleNodes = visibleStyleChildren.Concat(hiddenStyleChildren)
			.ToList();

		// "Implicit Style" sorts first; every other node sorts by display name.
		var orderedStyleNodes = styleNodes
			.OrderBy(p => p.DisplayName == "Implicit Style" ? 0 : 1)
			.ThenBy(p => p.DisplayName)
			.ToList();

		return orderedStyleNodes;
	}

	private static IReadOnlyCollection<BaseStoriesTreeNode> GetStyleLevelTree(IGrouping<string, StoriesItem> controlGroup)
	{
		List<BaseStoriesTreeNode> styleNodes = [];

		styleNodes.AddRange(controlGroup
			.GroupBy(s => s.StyleKey ?? "Implicit Style")
			.Select(styleGroup =>
			{
				var styleNode = new StoriesStyleNode
				{
					Story = CreateDefaultStoriesItem(styleGroup, true),
					IsExpanded = false,
					Name = styleGroup.Key
				};

				// A style with one story needs no children, because the style node already carries
				// that story through CreateDefaultStoriesItem.
				styleNode.Children = styleGroup.Count() == 1
					? []
					: GetStoriesTreeItemNodeLevel(styleGroup);

				return styleNode;
			}
			)
		);

		return styleNodes;
	}

	private static IReadOnlyCollection<BaseStoriesTreeNode> GetStoriesTreeItemNodeLevel(IGrouping<string, StoriesItem> styleGroup)
	{
		//special case. Ignore default tree item in presence of explicit tree items.
		var hasDefaultItem = styleGroup.Any(e => e.DisplayName == "Default");
		// When a "Default" item sits alongside items whose story type derives from Story, the
		// Default item is dropped unless its own story type also derives from Story.
		var hasOtherItems = styleGroup.Any(e => e.FullyQualifiedStoryTypeName.GetTypeFromTypeName()?.IsAssignableTo(typeof(Story)) == true);
		var shouldIgnoreDefault = hasDefaultItem && hasOtherItems;

		List<BaseStoriesTreeNode> storyNodes = [];

		storyNodes.AddRange(styleGroup
			.Where(e => !shouldIgnoreDefault || !(e.DisplayName == "Default" && e.FullyQualifiedStoryTypeName.GetTypeFromTypeName()?.IsAssignableTo(typeof(Story)) != true))
			.Select(storyItem =>
			{
				return new StoriesTreeItemNode()
				{
					Story = storyItem,
					IsExpanded = false,
					Name = storyItem.DisplayName
				};
			})
			.OrderBy(e => e.Name)
		);

		return storyNodes;
	}

	private static IReadOnlyCollection<BaseStoriesTreeNode> PromoteStyleNodeChildren(IGrouping<string, StoriesItem> controlGroup)
	{
		List<BaseStoriesTreeNode> storyNodes = [];

		storyNodes.AddRange(controlGroup
			.GroupBy(s => s.StyleKey ?? "Implicit Style")
			.SelectMany(GetStoriesTreeItemNodeLevel)
		);

		return storyNodes;
	}

	private static bool IsSingleDefaultStyleNode(IGrouping<string, StoriesItem> controlGroup)
	{
		// Counts distinct style keys. An empty group gives true. One key gives true when it is
		// null or equals the group key. Keys {null, null} give true, while {"A", "B"} give false.
		var allKeys = controlGroup.Select(e => e.StyleKey).Distinct().ToList();

		return allKeys.Count switch
		{
			0 => true,
			1 => allKeys[0] == null || allKeys[0] == controlGroup.Key,
			_ => false
		};
	}

	private static bool IsSingleStoryWithNoStyle(IGrouping<string, StoriesItem> controlGroup)
	{
		var hasStyleKeys = controlGroup.Any(e => e.StyleKey is not null);
		// True when exactly one item has a name other than "Default". With items "Default" and
		// "Primary" and no style keys, the method returns true; any single-item group also returns
		// true.
		var hasNonDefaultName = controlGroup.Count(e => e.DisplayName != "Default") == 1;

		return (!hasStyleKeys && hasNonDefaultName) || controlGroup.Count() == 1;
	}

	private static StoriesItem? CreateDefaultStoriesItem(IGrouping<string, StoriesItem> controlGroup, bool useStyleKey = false)
	{
		// Picks a representative: Story-derived story types first, then the item named "Default".
		// It returns null when the group is empty or the control type cannot be resolved.
		var first = controlGroup
			.OrderBy(e => e.FullyQualifiedStoryTypeName.GetTypeFromTypeName()?.IsAssignableTo(typeof(Story)) == true ? 0 : 1)
			.ThenBy(e => e.DisplayName == "Default" ? 0 : 1)
			.FirstOrDefault();

		if (first?.FullyQualifiedControlTypeName.GetTypeFromTypeName() is { } type)
		{
			// When the story has no Xaml, markup is generated from the resolved control type.
			var xaml = first.Xaml ?? Uno.UI.HotDesign.Messages.TypeExtensions.GetElementXaml(type, first.Namespaces, out var namespaces);
			return new StoriesItem(
				first.FullyQualifiedControlTypeName,
				GetDisplayName(useStyleKey, first, type),
				first.FullyQualifiedControlTypeName,
				xaml,
				useStyleKey ? first.StyleKey : string.Empty,
				first.Namespaces,
				first.StoriesTab,
				first.CategoryName,
				first.SubCategoryName,
				first.IsLayoutControl,
				first.IsBuiltinControl,
				first.PropertyTypeName,
				first.IsReadOnlyStory,
				first.HideStyle
			);
		}

		return null;
	}

	private static string GetDisplayName(bool useStyleKey, StoriesItem storyItem, Type type)
	{
		string displayName;

		if (useStyleKey)
		{
			// With StyleKey "Accent", DisplayName "Large" and type Button, the result is "Accent -
			// Large". The suffix is omitted for "Default" or when it matches the type name.
			displayName = $"{storyItem.StyleKey ?? "Implicit Style"}";
			if (storyItem.DisplayName != "Default" && type.Name != storyItem.DisplayName)
			{
				displayName += $" - {storyItem.DisplayName}";
			}

			return displayName;
		}

		// Without a style key the name is the type's short name. The story's display name is
		// appended only when its story type derives from Story.
		displayName = $"{type.Name}";
		if (storyItem.FullyQualifiedStoryTypeName.GetTypeFromTypeName()?.IsAssignableTo(typeof(Story)) == true)
		{
			displayName += $" - {storyItem.DisplayName}";
		}

		return displayName;
	}

	[RelayCommand]
	private async Task ItemTapped(TappedRoutedEventArgs e)
	{
		// the OriginalSource property should be the element that was directly touched
		if (e.OriginalSource is FrameworkElement element
			&& element.FindParentOrSelf(typeof(Microsoft.UI.Xaml.Controls.TreeViewItem)) is Microsoft.UI.Xaml.Controls.TreeViewItem treeViewItem
			&& treeViewItem.Content is BaseStoriesTreeNode node)
		{
			// Opens the story only when the node is selectable and both type names resolve. One
			// more condition must hold: the control is a DataTemplate, the node is a style node,
			// the control derives from Story, the story derives from StoryGroup, or the story has
			// Xaml.
			if (treeViewItem.Content is BaseSelectbleStoriesTreeNode
			{
				IsSelectable: true,
				Story.FullyQualifiedStoryTypeName: { } storyTypeName,
				Story.FullyQualifiedControlTypeName: { } controlTypeName
			} selectableNode
				&& storyTypeName.GetTypeFromTypeName() is Type storyType && controlTypeName.GetTypeFromTypeName() is Type controlType &&
				(controlType == typeof(DataTemplate) || node is StoriesStyleNode || typeof(Story).IsAssignableFrom(controlType) ||
				 typeof(StoryGroup).IsAssignableFrom(storyType) || !string.IsNullOrEmpty(selectableNode.Story.Xaml)))
			{
				// Selection is cleared in both trees first, so one node stays selected across
				// tabs.
				ResetStoriesNodesSelection();
				node.IsSelected = true;
				BrokerRegistration.SendMessage(new OpenStoryMessage(selectableNode.Story));
			}
			else
			{
				//clear new selection so single click expansion/collapsing retains selection
				await Task.Yield();
				node.IsSelected = true;
				treeViewItem.IsSelected = false;
			}
		}
	}

	[RelayCommand]
	private void AddStyleStory(BaseSelectbleStoriesTreeNode node)
	{
		var story = node.Story;
		// Sends the node's control type and style key, so the added story targets that style.
		BrokerRegistration.SendMessage(new AddStoryMessage(story.FullyQualifiedControlTypeName, story.StyleKey));
	}

	private void ResetStoriesNodesSelection()
	{
		foreach (var rootNode in ControlStories)
		{
			rootNode.ResetNodeSelection();
		}

		foreach (var rootNode in AppStories)
		{
			rootNode.ResetNodeSelection();
		}
	}

	[RelayCommand]
	private void SearchLostFocus()
	{
		// Reports the term once, when focus leaves, and only when it is non-empty.
		if (SearchTerm is { Length: > 0 })
		{
			_analytics.TrackEvent(AnalyticsEvent.StoriesSearch,
				("StoriesSearchTerm", SearchTerm));
		}
	}
}
