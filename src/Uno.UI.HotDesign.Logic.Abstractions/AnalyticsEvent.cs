/*
 * Analytics events that can be tracked; StoriesSearch is the only one.
 */
namespace Uno.UI.HotDesign.Logic.Abstractions;

public enum AnalyticsEvent
{
	StoriesSearch,
}
