/*
 * App story categories; two carry a Description with spaced display text for GetDescription.
 */
using System.ComponentModel;

namespace Uno.UI.HotDesign.Models;

public enum AppStoriesCategory
{
	None,
	Pages,
	[Description("User Controls")]
	UserControls,
	[Description("Data Templates")]
	DataTemplates,
	Controls,
}
