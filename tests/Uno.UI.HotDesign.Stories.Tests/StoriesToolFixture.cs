/*
 * Base class for the tool tests. Each instance builds a StoriesView, takes its view model from
 * DataContext, and registers on MessageBroker as "Shell", recording every message sent to it in
 * Received. Actions run through Act, which makes UiDispatcher the thread's synchronization context
 * so awaited continuations queue there, then drains the queue before any assertion. The assembly
 * attribute stops tests from running in parallel.
 */
using Microsoft.UI.Xaml;
using Microsoft.UI.Xaml.Controls;
using Microsoft.UI.Xaml.Input;
using StoriesShell;
using Uno.UI.HotDesign.Client.Core;
using Uno.UI.HotDesign.Messages;
using Uno.UI.HotDesign.Models;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace Uno.UI.HotDesign.Stories.Tests;

/// <summary>
/// Plays the shell as the example does: creates the view, registers on the broker, and lets the UI settle after each action.
/// </summary>
public abstract class StoriesToolFixture
{
	private readonly UiDispatcher _dispatcher = new();
	private readonly MessageBrokerRegistration _shell;

	protected StoriesToolFixture()
	{
		ViewModel = (StoriesViewModel)new StoriesView().DataContext!;
		// The handler only records the message and completes at once, so recording happens inside
		// the action that sent it.
		_shell = MessageBroker.Register("Shell", message =>
		{
			Received.Add(message);
			return Task.CompletedTask;
		});
	}

	internal StoriesViewModel ViewModel { get; }

	protected List<IHotDesignMessage> Received { get; } = [];

	protected void Act(Action action)
	{
		// This must be set before the action so that awaits inside it post to the dispatcher.
		// Settle keeps dequeuing until the queue is empty, which also runs work posted while
		// settling.
		SynchronizationContext.SetSynchronizationContext(_dispatcher);
		action();
		_dispatcher.Settle();
	}

	internal void Show(params StoriesItem[] stories) => Act(() => _shell.SendMessage(new StoriesResponseMessage(stories)));

	/// <summary>
	/// The event arguments mirror what the command unwraps: OriginalSource is a FrameworkElement
	/// whose Parent is a TreeViewItem, and that item's Content is the node.
	/// </summary>
	internal void Tap(BaseTreeViewNode node)
		=> Act(() => ViewModel.ItemTappedCommand.Execute(new TappedRoutedEventArgs { OriginalSource = new FrameworkElement { Parent = new TreeViewItem { Content = node } } }));

	/// <summary>
	/// The first segment picks a root and each later segment descends one level; Single throws on
	/// zero or several matches. For example, ("Controls", "SampleControl") finds the root
	/// "Controls" and then its child "SampleControl".
	/// </summary>
	internal static BaseTreeViewNode Node(IEnumerable<BaseTreeViewNode> roots, params string[] path)
		=> path.Skip(1).Aggregate(roots.Single(n => n.DisplayName == path[0]), (node, name) => node.ChildNodes.Single(n => n.DisplayName == name));

	internal static string[] Names(BaseTreeViewNode node) => [.. node.ChildNodes.Select(n => n.DisplayName)];

	/// <summary>
	/// The first argument is the story type when one is given, otherwise the control type. The Xaml
	/// is the bare tag, for example "&lt;SampleControl /&gt;".
	/// </summary>
	internal static StoriesItem Item(Type control, string name = "Default", string? style = null, StoriesTab tab = StoriesTab.Controls, string category = "Controls", string? subCategory = null, bool hideStyle = false, Type? storyType = null)
		=> new((storyType ?? control).AssemblyQualifiedName!, name, control.AssemblyQualifiedName!, $"<{control.Name} />", style, null, tab, category, subCategory, hideStyle: hideStyle);
}
