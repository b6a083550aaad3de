/*
 * Marks a class as a story, naming it and its control type, with an optional style key and data
 * template key.
 */
using System;

namespace Uno.UI.HotDesign
{
	/// <summary>
	/// Allowed once per class and not inherited by subclasses.
	/// </summary>
	[AttributeUsage(AttributeTargets.Class, Inherited = false, AllowMultiple = false)]
	public class StoryAttribute : Attribute
	{
		public StoryAttribute(
			string name,
			Type controlType,
			string? styleKey = null,
			string? dataTemplateKey = null)
		{
			Name = name;
			ControlType = controlType;
			StyleKey = styleKey;
			DataTemplateKey = dataTemplateKey;
		}

		public string Name { get; }

		public Type ControlType { get; }

		public string? StyleKey { get; }

		public string? DataTemplateKey { get; }
	}
}
