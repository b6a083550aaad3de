/*
 * Story tabs; AppStories and ControlStories share the values of Stories and Controls.
 */
namespace Uno.UI.HotDesign.Models;

public enum StoriesTab
{
	Stories,
	Controls,
	Styles,
	AppStories = Stories,
	ControlStories = Controls,
}
