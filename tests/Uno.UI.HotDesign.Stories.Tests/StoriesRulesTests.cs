/*
 * Checks how the stories view model shapes its trees from lists of StoriesItem, and how
 * StoriesCollector turns types, resources and toolbox entries into stories. The first test pushes
 * a hand-built list through the fixture's Show and then walks the tree by display name. The second
 * test calls Collect directly and compares a one-line description of each result, in order.
 */
using Microsoft.UI.Xaml;
using Microsoft.UI.Xaml.Controls;
using Uno.UI.HotDesign.Models;

namespace Uno.UI.HotDesign.Stories.Tests;

public class StoriesRulesTests : StoriesToolFixture
{
	[Fact]
	public void TreeShapeFollowsTypesStylesStoriesAndHiddenLevels()
	{
		// The list covers a type with only a default entry, a type with an implicit style and two
		// named styles, and story classes aimed at UserControl. It also has a Page in a "Screens"
		// subcategory, a hidden style, and a TreeViewItem entry with HideType set.
		Show(
			Item(typeof(SampleControl)),
			Item(typeof(ContentControl)), Item(typeof(ContentControl), style: "Big"), Item(typeof(ContentControl), style: "Small"),
			Item(typeof(UserControl)), Item(typeof(UserControl), "Large", storyType: typeof(LargeStory)), Item(typeof(UserControl), "Small", storyType: typeof(SmallStory)),
			Item(typeof(Page), subCategory: "Screens"),
			Item(typeof(Control)), Item(typeof(Control), "Compact", style: "CompactStyle", hideStyle: true),
			new StoriesItem(typeof(TreeViewItem).AssemblyQualifiedName!, "Row", typeof(TreeViewItem).AssemblyQualifiedName!, "", "RowStyle", null, StoriesTab.Controls, "Controls", null) { HideType = true });

		var controls = Node(ViewModel.ControlStories, "Controls");
		// The expected order puts the "Screens" subcategory first, then the type names
		// alphabetically, and last the "Row" entry, whose type level is hidden.
		Assert.Equal(["Screens", "ContentControl", "Control", "SampleControl", "UserControl", "Row"], Names(controls));
		// A type whose only entry is the unstyled default gets no child nodes.
		Assert.Empty(Node(ViewModel.ControlStories, "Controls", "SampleControl").ChildNodes);
		// The entry with a null style appears as "Implicit Style" ahead of the named styles.
		Assert.Equal(["Implicit Style", "Big", "Small"], Names(Node(ViewModel.ControlStories, "Controls", "ContentControl")));
		Assert.All(Node(ViewModel.ControlStories, "Controls", "ContentControl").ChildNodes, n => Assert.IsType<StoriesStyleNode>(n));
		Assert.Equal(["Large", "Small"], Names(Node(ViewModel.ControlStories, "Controls", "UserControl")));
		Assert.Equal(["Page"], Names(Node(ViewModel.ControlStories, "Controls", "Screens")));
		// With hideStyle set, the child takes the display name "Compact" and not the style key
		// "CompactStyle".
		Assert.Equal(["Compact"], Names(Node(ViewModel.ControlStories, "Controls", "Control")));
		// HideType removes the type level, so the item sits directly under the category as a leaf.
		Assert.IsType<StoriesTreeItemNode>(Node(ViewModel.ControlStories, "Controls", "Row"));
	}

	[Fact]
	public void CollectorJoinsStoriesClassesGroupsControlsStylesTemplatesAndToolbox()
	{
		// The expected list has no entry for "NotAStyle", whose value is a string, nor for the
		// template with a null key.
		ResourceDetails[] resources =
		[
			new("SampleStyle", typeof(Style), typeof(SampleControl), new Style()),
			new("NotAStyle", typeof(Style), typeof(SampleControl), "text"),
			new("ItemTemplate", typeof(DataTemplate), null, new DataTemplate()),
			new(null, typeof(DataTemplate), null, new DataTemplate()),
			new("CardStyle", typeof(Style), typeof(ContentControl), new Style()),
		];
		// The d:Content attribute is expected to come back as a plain Content attribute (see the
		// last assertion).
		ToolboxItem[] toolbox = [new() { ElementType = typeof(ContentControl), DisplayName = "Card", Xaml = "<ContentControl d:Content=\"Preview\" Tag=\"Bold:\" />" }];

		var stories = StoriesCollector.Collect([typeof(SampleControl), typeof(FancyControl), typeof(SamplePage), typeof(LargeStory), typeof(SampleStories)], resources, toolbox).Stories;

		// The short type name takes the text before the first comma of the assembly-qualified
		// name, then its last dotted segment. For example, "…Tests.SampleControl, Asm" gives
		// "SampleControl". A null style key leaves a trailing space.
		string Describe(StoriesItem s) => $"{s.StoriesTab} {s.CategoryName} {s.FullyQualifiedControlTypeName.Split(',')[0].Split('.')[^1]} {s.DisplayName} {s.StyleKey}";
		Assert.Equal(
			[
				"Controls Standard ContentControl Card ",
				"Controls Pages SamplePage Default ",
				"Stories Data Templates DataTemplate ItemTemplate ItemTemplate",
				"Stories Controls FancyControl Fancy ",
				"Stories Controls SampleControl Large ",
				"Stories Controls SampleControl Empty ",
				"Controls Controls SampleControl Default ",
				"Controls Controls SampleControl Default SampleStyle",
				"Stories Controls ContentControl Default CardStyle",
			],
			stories.Select(Describe));
		// A story built from an attributed class gets Xaml for its target control with a local:
		// prefix.
		Assert.Equal("<local:SampleControl />", stories.First(s => s.DisplayName == "Large").Xaml);
		Assert.Equal("<ContentControl Content=\"Preview\" Tag=\"Bold:\" />", stories.Single(s => s.IsToolBoxStory).Xaml);
	}
}
