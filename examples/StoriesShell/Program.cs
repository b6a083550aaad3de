// Plays the part of Hot Design's designer shell, which is not available here: it creates the Stories tool,
// sends it the stories of an app assembly, and stands for a person using the tool with typed lines.
using System.Reflection;
using Microsoft.UI.Xaml;
using Microsoft.UI.Xaml.Controls;
using Microsoft.UI.Xaml.Input;
using Uno.UI.HotDesign.Client.Core;
using Uno.UI.HotDesign.Messages;
using Uno.UI.HotDesign.Stories;
using Uno.UI.HotDesign.Stories.Extensions;
using StoriesShell;

// Awaits on this thread post to the dispatcher's queue, and that work runs only when Settle is
// called.
var dispatcher = new UiDispatcher();
SynchronizationContext.SetSynchronizationContext(dispatcher);

var view = new StoriesView();
var viewModel = (StoriesViewModel)view.DataContext!;
// The broker passes each message to every registration except its sender, so this prints whatever
// the other registrations send.
var shell = MessageBroker.Register("Shell", message =>
{
	Console.WriteLine(Describe(message));
	return Task.CompletedTask;
});

// An optional first argument is the path of an app assembly; without it the sample types in this
// project are used.
var app = args.Length > 0 ? Assembly.LoadFrom(args[0]) : typeof(SampleApp).Assembly;
// The broker calls the other handlers without awaiting them, so their async work may still be
// queued here.
shell.SendMessage(StoriesCollector.Collect(app.GetTypes(), SampleApp.Resources, SampleApp.ToolboxItems));
PrintVisibleTab();

while (Console.ReadLine() is { } line)
{
	// Splits once, so "tap Five stars" gives the command "tap" and the argument "Five stars".
	var parts = line.Trim().Split(' ', 2);
	var argument = parts.Length > 1 ? parts[1].Trim() : string.Empty;
	switch (parts[0])
	{
		case "search":
			viewModel.SearchTerm = argument;
			break;
		case "tab" when int.TryParse(argument, out var index):
			viewModel.StoriesTabSelectedIndexChangedCommand.Execute(index);
			break;
		case "tap" when FindNode(argument) is { } node:
			// The tap source is an element whose Parent is a TreeViewItem holding the node as
			// Content, a chain FindParentOrSelf can walk.
			viewModel.ItemTappedCommand.Execute(new TappedRoutedEventArgs { OriginalSource = new FrameworkElement { Parent = new TreeViewItem { Content = node } } });
			break;
		case "add" when FindNode(argument) is BaseSelectbleStoriesTreeNode node:
			viewModel.AddStyleStoryCommand.Execute(node);
			break;
		// Also reached when an add target exists but is not a BaseSelectbleStoriesTreeNode;
		// continue skips reprinting.
		case "tap" or "add":
			Console.WriteLine($"No story node named '{argument}'.");
			continue;
		case "leave":
			viewModel.SearchLostFocusCommand.Execute(null);
			break;
		default:
			Console.WriteLine("Commands: search [TERM], tab 0|1, tap NAME, add NAME, leave");
			continue;
	}

	PrintVisibleTab();
}

// Searches every node of the shown tab, including ones hidden by a search, and takes the first
// depth-first match ignoring case.
BaseTreeViewNode? FindNode(string name)
	=> VisibleTab().Flatten().FirstOrDefault(node => string.Equals(node.DisplayName, name, StringComparison.OrdinalIgnoreCase));

IEnumerable<BaseTreeViewNode> VisibleTab() => viewModel.ControlsVisible ? viewModel.ControlStories : viewModel.AppStories;

void PrintVisibleTab()
{
	// Runs queued continuations first so the printed tree shows the command's asynchronous
	// updates.
	dispatcher.Settle();
	Console.WriteLine(viewModel.ControlsVisible ? "[System]" : "[App]");
	PrintNodes(VisibleTab(), 1);
	if (viewModel.HasNoResults)
	{
		Console.WriteLine("No matching results found.");
	}
}

static void PrintNodes(IEnumerable<BaseTreeViewNode> nodes, int depth)
{
	// A hidden node is skipped with its whole subtree.
	foreach (var node in nodes.Where(node => node.IsVisible))
	{
		// Searching "star" makes "Five stars" print as "Five [star]s".
		var match = node.DisplayNameMatch.Length > 0 ? $"[{node.DisplayNameMatch}]" : string.Empty;
		Console.WriteLine($"{new string(' ', depth * 2)}{(node.IsSelected ? "* " : string.Empty)}{node.DisplayNamePrefix}{match}{node.DisplayNameSuffix}");
		PrintNodes(node.ChildNodes, depth + 1);
	}
}

static string Describe(IHotDesignMessage message) => message switch
{
	OpenStoryMessage open => $"> open story '{open.Story.DisplayName}' of {ShortName(open.Story.FullyQualifiedControlTypeName)}, style {open.Story.StyleKey}: {open.Story.Xaml}",
	AddStoryMessage add => $"> add story for {ShortName(add.ControlTypeName)} with style {add.StyleKey}",
	AnalyticsEventMessage analytics => $"> analytics {analytics.Event}: {string.Join(", ", analytics.Properties.Select(p => $"{p.Name}={p.Value}"))}",
	_ => $"> {message.GetType().Name}",
};

static string ShortName(string typeName) => typeName.GetTypeFromTypeName()?.Name ?? typeName;
