/*
 * Assembly attribute carrying the path of a hot reload info file, allowed once per assembly.
 */
using System;

namespace __Uno.HotReload;

[AttributeUsage(AttributeTargets.Assembly, AllowMultiple = false)]
public class HotReloadInfoAttribute : Attribute
{
	public HotReloadInfoAttribute(string infoFilePath)
	{
		InfoFilePath = infoFilePath;
	}

	public string InfoFilePath { get; }
}
