/*
 * Tracks an event by sending it and its properties as an AnalyticsEventMessage through the given
 * registration, which reaches every other registration.
 */
using Uno.UI.HotDesign.Logic.Abstractions;
using Uno.UI.HotDesign.Messages;

namespace Uno.UI.HotDesign.Logic.Analytics;

public sealed class AnalyticsService(MessageBrokerRegistration registration) : IAnalyticsService
{
	public void TrackEvent(AnalyticsEvent analyticsEvent, params (string Name, string Value)[] properties)
		=> registration.SendMessage(new AnalyticsEventMessage(analyticsEvent, properties));
}
