/*
 * Base for classes that supply several stories at once.
 */
namespace Uno.UI.HotDesign.Models;

public abstract class StoryGroup
{
	public abstract IEnumerable<Story> Stories { get; }
}
