/*
 * Sample app content used when no assembly path is given: a control and a page type, a story
 * declared by attribute, a story group with one story, three resources and two toolbox items.
 */
using Microsoft.UI.Xaml;
using Microsoft.UI.Xaml.Controls;
using Uno.UI.HotDesign;
using Uno.UI.HotDesign.Messages;
using Uno.UI.HotDesign.Models;

namespace StoriesShell;

public class RatingControl : Control;

public class MainPage : Page;

[Story("Five stars", typeof(RatingControl))]
public class FiveStarsStory : Story;

public class RatingStories : StoryGroup
{
	public override IEnumerable<Story> Stories => [new Story { StoryName = "Empty rating", Content = new RatingControl() }];
}

internal static class SampleApp
{
	/// <summary>
	/// Expression-bodied, so each read builds new arrays and new resource values.
	/// </summary>
	internal static ResourceDetails[] Resources =>
	[
		new("RatingItemTemplate", typeof(DataTemplate), null, new DataTemplate()),
		new("CompactRatingStyle", typeof(Style), typeof(RatingControl), new Style()),
		new("CardStyle", typeof(Style), typeof(ContentControl), new Style()),
	];

	/// <summary>
	/// Only the Rating item sets XamlNamespaces; its namespace is outside Microsoft.UI.Xaml, so the
	/// map is "local" to "using:StoriesShell".
	/// </summary>
	internal static ToolboxItem[] ToolboxItems =>
	[
		new() { ElementType = typeof(ContentControl), DisplayName = "ContentControl", Xaml = "<ContentControl d:Content=\"Preview\" />" },
		new() { ElementType = typeof(RatingControl), DisplayName = "Rating", Xaml = "<local:RatingControl d:Tag=\"Preview\" Tag=\"Gold:1\" />", XamlNamespaces = typeof(RatingControl).GetNamespaceDictionaryForType(), Category = ToolboxItemCategory.Layout },
	];
}
