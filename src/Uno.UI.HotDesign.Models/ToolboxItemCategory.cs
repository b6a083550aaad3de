/*
 * Toolbox categories; Common displays as "Common Controls" through its Description.
 */
using System.ComponentModel;

namespace Uno.UI.HotDesign.Models;

public enum ToolboxItemCategory
{
	[Description("Common Controls")]
	Common,
	Layout,
}
