/*
 * Handle from Register holding a name and an optional handler; SendMessage reaches every
 * registration but this one.
 */
namespace Uno.UI.HotDesign.Messages;

public sealed class MessageBrokerRegistration(string name, Func<IHotDesignMessage, Task>? handler)
{
	public string Name { get; } = name;

	internal Func<IHotDesignMessage, Task>? Handler { get; } = handler;

	public void SendMessage(IHotDesignMessage message) => MessageBroker.Send(this, message);
}
