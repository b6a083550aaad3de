/*
 * Static read-only hot reload values, fixed at their initial values.
 */
namespace __Uno.HotReload;

public class HotReloadInfo
{
	public static long VersionId { get; } = 0;

	public static string LastUpdateFileRequestId { get; } = null;
}
