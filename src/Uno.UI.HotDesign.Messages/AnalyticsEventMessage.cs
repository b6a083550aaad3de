/*
 * Carries an analytics event and its name-value properties between broker registrations.
 */
using Uno.UI.HotDesign.Logic.Abstractions;

namespace Uno.UI.HotDesign.Messages;

public sealed record AnalyticsEventMessage(AnalyticsEvent Event, IReadOnlyList<(string Name, string Value)> Properties) : IHotDesignMessage;
