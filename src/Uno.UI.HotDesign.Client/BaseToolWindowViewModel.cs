/*
 * Base view model for tool windows: the constructor registers with the broker under the Tool name
 * and forwards only messages whose type name is in SupportedMessageNames to ProcessMessage. With
 * the defaults, no message is processed.
 */
using CommunityToolkit.Mvvm.ComponentModel;
using Uno.UI.HotDesign.Messages;

namespace Uno.UI.HotDesign.Client;

public abstract class BaseToolWindowViewModel : ObservableObject
{
	protected BaseToolWindowViewModel()
		=> BrokerRegistration = MessageBroker.Register(
			Tool.ToString(),
			message => SupportedMessageNames.Contains(message.GetType().Name) ? ProcessMessage(message) : Task.CompletedTask);

	protected abstract Tools Tool { get; }

	protected MessageBrokerRegistration BrokerRegistration { get; }

	public virtual string[] SupportedMessageNames => [];

	public virtual Task ProcessMessage(IHotDesignMessage message) => Task.CompletedTask;
}
