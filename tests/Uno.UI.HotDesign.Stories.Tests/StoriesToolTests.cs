/*
 * Drives the stories view model through the fixture to check broker delivery, search, tab
 * switching, tapping, the messages sent to the shell, template selection and module start-up. Each
 * test shows items with Show, acts through Act or Tap, and then asserts on tree nodes or on the
 * messages in Received.
 */
using System.Runtime.CompilerServices;
using Microsoft.UI.Xaml;
using Uno.UI.FeatureConfiguration;
using Uno.UI.HotDesign.Logic.Abstractions;
using Uno.UI.HotDesign.Messages;
using Uno.UI.HotDesign.Models;

namespace Uno.UI.HotDesign.Stories.Tests;

public class StoriesToolTests : StoriesToolFixture
{
	[Fact]
	public void OpenedViewReceivesStoriesThroughTheBroker()
	{
		StoriesItem[] stories = [Item(typeof(SampleControl))];

		Show(stories);

		// Assert.Same requires the view model to keep the very array it was sent.
		Assert.Same(stories, ViewModel.Stories);
		Assert.True(ViewModel.AppStoriesEnabled);
	}

	[Fact]
	public void CollectedStoriesAreShownInTheAppAndSystemTrees()
	{
		// Empty resource and toolbox lists leave only the type-derived stories. Story classes land
		// in AppStories, while the plain control keeps a childless node in ControlStories.
		var response = StoriesCollector.Collect([typeof(SampleControl), typeof(LargeStory), typeof(SampleStories)], [], []);

		Show([.. response.Stories]);

		Assert.Equal(["Empty", "Large"], Names(Node(ViewModel.AppStories, "Controls", "SampleControl")));
		Assert.Empty(Node(ViewModel.ControlStories, "Controls", "SampleControl").ChildNodes);
	}

	[Fact]
	public void SearchHidesWhatDoesNotMatchAndEmptyTermShowsAllAgain()
	{
		// The last item is on the Stories tab, so it feeds AppStories; the first puts SamplePage
		// under a "Pages" category.
		Show(Item(typeof(SamplePage), category: "Pages"), Item(typeof(SampleControl), style: "BigStyle"), Item(typeof(SampleControl), style: "Small"), Item(typeof(SamplePage), tab: StoriesTab.Stories));
		var big = Node(ViewModel.ControlStories, "Controls", "SampleControl", "BigStyle");
		var small = Node(ViewModel.ControlStories, "Controls", "SampleControl", "Small");

		Act(() => ViewModel.SearchTerm = "sty");

		// The search ignores case but keeps the node's own casing: "sty" splits "BigStyle" into
		// "Big", "Sty" and "le". A node that does not match holds its whole name in the prefix.
		Assert.Equal(("Big", "Sty", "le"), (big.DisplayNamePrefix, big.DisplayNameMatch, big.DisplayNameSuffix));
		Assert.Equal(("Small", "", ""), (small.DisplayNamePrefix, small.DisplayNameMatch, small.DisplayNameSuffix));
		Assert.True(big.IsVisible);
		Assert.False(small.IsVisible);
		// Categories with no visible descendant drop out, so "Pages" goes and AppStories becomes
		// empty. HasNoResults is true because it follows the default app tab, not the controls
		// tab.
		Assert.Equal(["Controls"], ViewModel.ControlStories.Select(n => n.DisplayName));
		Assert.Empty(ViewModel.AppStories);
		Assert.True(ViewModel.HasNoResults);

		// An empty term restores every node and brings "Pages" back ahead of "Controls".
		Act(() => ViewModel.SearchTerm = "");

		Assert.True(small.IsVisible);
		Assert.Equal(["Pages", "Controls"], ViewModel.ControlStories.Select(n => n.DisplayName));
		Assert.Single(ViewModel.AppStories);
		Assert.False(ViewModel.HasNoResults);
	}

	[Fact]
	public void MatchKeepsDescendantsVisibleAndNoResultsFollowsTheVisibleTab()
	{
		Show(Item(typeof(SampleControl), style: "Big"), Item(typeof(SampleControl), style: "Small"), Item(typeof(SamplePage), tab: StoriesTab.Stories));

		Act(() => ViewModel.SearchTerm = "sample");

		// "sample" matches the type node, and its style children stay visible even though their
		// own names do not match.
		Assert.All(Node(ViewModel.ControlStories, "Controls", "SampleControl").ChildNodes, n => Assert.True(n.IsVisible));
		Assert.False(ViewModel.HasNoResults);

		Act(() => ViewModel.SearchTerm = "small");

		Assert.True(ViewModel.HasNoResults);
		// Index 1 switches to the controls tab, where "Small" matches, so HasNoResults turns
		// false.
		Act(() => ViewModel.StoriesTabSelectedIndexChangedCommand.Execute(1));
		Assert.True(ViewModel.ControlsVisible);
		Assert.False(ViewModel.AppVisible);
		Assert.False(ViewModel.HasNoResults);
	}

	[Fact]
	public void TappingAStoryOpensItAndSelectsItAlone()
	{
		Show(Item(typeof(SampleControl), style: "Big"), Item(typeof(SampleControl), style: "Small"));
		var big = Node(ViewModel.ControlStories, "Controls", "SampleControl", "Big");
		var small = Node(ViewModel.ControlStories, "Controls", "SampleControl", "Small");

		// Tapping Big and then Small should send OpenStoryMessage for Small last and leave Big
		// deselected.
		Tap(big);
		Tap(small);

		Assert.Equal("Small", Assert.IsType<OpenStoryMessage>(Received.Last()).Story.StyleKey);
		Assert.Equal((false, true), (big.IsSelected, small.IsSelected));
	}

	[Fact]
	public void TappingACategorySendsNothing()
	{
		Show(Item(typeof(SampleControl), style: "Big"), Item(typeof(SampleControl), style: "Small"));

		Tap(Node(ViewModel.ControlStories, "Controls"));

		Assert.Empty(Received);
	}

	[Fact]
	public void AddStyleStorySendsTheControlTypeAndStyle()
	{
		Show(Item(typeof(SampleControl), style: "Big"), Item(typeof(SampleControl), style: "Small"));

		Act(() => ViewModel.AddStyleStoryCommand.Execute(Node(ViewModel.ControlStories, "Controls", "SampleControl", "Big")));

		// The comparison relies on the message's value equality: control type name plus style key.
		Assert.Equal(new AddStoryMessage(typeof(SampleControl).AssemblyQualifiedName!, "Big"), Assert.Single(Received));
	}

	[Fact]
	public void LeavingTheSearchBoxReportsOnlyANonEmptySearch()
	{
		// With no term set, losing focus sends nothing. Once "card" is set, exactly one analytics
		// event carries the term as its single property.
		Act(() => ViewModel.SearchLostFocusCommand.Execute(null));
		Assert.Empty(Received);

		Act(() => ViewModel.SearchTerm = "card");
		Act(() => ViewModel.SearchLostFocusCommand.Execute(null));

		var tracked = Assert.IsType<AnalyticsEventMessage>(Assert.Single(Received));
		Assert.Equal(AnalyticsEvent.StoriesSearch, tracked.Event);
		Assert.Equal([("StoriesSearchTerm", "card")], tracked.Properties);
	}

	[Fact]
	public void TemplateSelectorPicksATemplatePerNodeKind()
	{
		var story = Item(typeof(SampleControl));
		var selector = new StoriesTemplateSelector { CategoryTemplate = new(), TypeTemplate = new(), StyleTemplate = new(), ItemTemplate = new() };
		var container = new DependencyObject();

		// Each of the four node kinds maps to its own template property.
		Assert.Same(selector.CategoryTemplate, selector.SelectTemplate(new StoriesTreeNode(), container));
		Assert.Same(selector.TypeTemplate, selector.SelectTemplate(new StoriesTreeTypeNode { Story = story }, container));
		Assert.Same(selector.StyleTemplate, selector.SelectTemplate(new StoriesStyleNode { Story = story }, container));
		Assert.Same(selector.ItemTemplate, selector.SelectTemplate(new StoriesTreeItemNode { Story = story }, container));
	}

	[Fact]
	public void LoadingTheModuleSetsUnosDefaultFont()
	{
		// RunModuleConstructor forces the view assembly's module initializer to run, and that
		// initializer is expected to set the OpenSans default font path.
		RuntimeHelpers.RunModuleConstructor(typeof(StoriesView).Module.ModuleHandle);

		Assert.Equal("ms-appx:///Uno.Fonts.OpenSans/Fonts/OpenSans.ttf", Font.DefaultTextFontFamily);
	}
}
