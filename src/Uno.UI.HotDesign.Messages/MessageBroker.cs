namespace Uno.UI.HotDesign.Messages;

public static class MessageBroker
{
	private static readonly List<MessageBrokerRegistration> _registrations = [];

	public static MessageBrokerRegistration Register(string name, Func<IHotDesignMessage, Task>? handler = null)
	{
		var registration = new MessageBrokerRegistration(name, handler);
		lock (_registrations)
		{
			_registrations.Add(registration);
		}

		return registration;
	}

	internal static void Send(MessageBrokerRegistration sender, IHotDesignMessage message)
	{
		MessageBrokerRegistration[] receivers;
		lock (_registrations)
		{
			receivers = [.. _registrations.Where(r => r != sender)];
		}

		foreach (var receiver in receivers)
		{
			receiver.Handler?.Invoke(message);
		}
	}
}
