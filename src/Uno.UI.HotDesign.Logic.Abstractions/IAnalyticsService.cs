/*
 * Contract for recording an analytics event with name-value property pairs.
 */
namespace Uno.UI.HotDesign.Logic.Abstractions;

public interface IAnalyticsService
{
	void TrackEvent(AnalyticsEvent analyticsEvent, params (string Name, string Value)[] properties);
}
