/*
 * A ContentControl that pairs content with a story name, as RatingStories does.
 */
using Microsoft.UI.Xaml.Controls;

namespace Uno.UI.HotDesign.Models;

public class Story : ContentControl
{
	public string? StoryName { get; set; }
}
