/*
 * Types fed to the collector and tree tests: plain controls and a page, classes whose Story
 * attribute names a target control, and a StoryGroup yielding one story named "Empty".
 */
using Microsoft.UI.Xaml.Controls;
using Uno.UI.HotDesign.Models;

namespace Uno.UI.HotDesign.Stories.Tests;

public class SampleControl : Control;

[Story("Fancy", typeof(FancyControl))]
public class FancyControl : Control;

public class SamplePage : Page;

[Story("Large", typeof(SampleControl))]
public class LargeStory : Story;

[Story("Small", typeof(SampleControl))]
public class SmallStory : Story;

public class SampleStories : StoryGroup
{
	public override IEnumerable<Story> Stories => [new Story { StoryName = "Empty", Content = new SampleControl() }];
}
