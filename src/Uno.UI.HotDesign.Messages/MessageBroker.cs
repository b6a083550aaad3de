/*
 * In-process broker: Register adds to one shared list, and Send calls every other registration's
 * handler in registration order, skipping the sender and null handlers. Returned tasks are not
 * awaited. The snapshot lets a handler register during a send.
 */
namespace Uno.UI.HotDesign.Messages;

public static class MessageBroker
{
	private static readonly List<MessageBrokerRegistration> _registrations = [];

	public static MessageBrokerRegistration Register(string name, Func<IHotDesignMessage, Task>? handler = null)
	{
		var registration = new MessageBrokerRegistration(name, handler);
		_registrations.Add(registration);

		return registration;
	}

	internal static void Send(MessageBrokerRegistration sender, IHotDesignMessage message)
	{
		foreach (var receiver in _registrations.Where(r => r != sender).ToArray())
		{
			receiver.Handler?.Invoke(message);
		}
	}
}
