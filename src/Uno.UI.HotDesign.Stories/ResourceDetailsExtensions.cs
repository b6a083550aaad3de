/*
 * Filters XAML resources with IsValidDataTemplate or IsNewValidStyle, then builds app stories from
 * them with a category index and a sub-index of zero.
 */
using System.Collections.ObjectModel;
using Microsoft.UI.Xaml;
using Uno.UI.HotDesign.Messages;
using Uno.UI.HotDesign.Models;
using Uno.UI.HotDesign.Xaml;

namespace Uno.UI.HotDesign.Stories;

internal static class ResourceDetailsExtensions
{
	/// <summary>
	/// Uses the resource key as both display name and style key; relies on Key and Type being
	/// non-null, which IsValidDataTemplate checks.
	/// </summary>
	internal static (StoriesItem Story, int Index, int SubIndex) CreateDataTemplateStory(
		this ResourceDetails resource)
	{
		var fullyQualifiedTargetTypeName = resource.Type.AssemblyQualifiedName!;
		var key = resource.Key!;

		var story = new StoriesItem(
			fullyQualifiedTargetTypeName,
			key,
			fullyQualifiedTargetTypeName,
			string.Empty,
			key,
			ReadOnlyDictionary<string, string>.Empty,
			StoriesTab.AppStories,
			AppStoriesCategory.DataTemplates.GetDescription(),
			null,
			isFixedAppStory: true);

		return (story, (int)AppStoriesCategory.DataTemplates, 0);
	}

	/// <summary>
	/// The display name is always "Default", and the category name is always Controls, but the
	/// returned index comes from the target type's category.
	/// </summary>
	internal static (StoriesItem Story, int Index, int SubIndex) CreateNewStyleStory(
		this ResourceDetails resource)
	{
		var targetType = resource.TargetType!;
		var fullyQualifiedTargetTypeName = targetType.AssemblyQualifiedName!;

		var story = new StoriesItem(
			fullyQualifiedTargetTypeName,
			"Default",
			fullyQualifiedTargetTypeName,
			string.Empty,
			resource.Key!,
			targetType.GetNamespaceDictionaryForType(),
			StoriesTab.AppStories,
			AppStoriesCategory.Controls.ToString(),
			null,
			isFixedAppStory: false);

		var category = targetType.GetAppStoryCategoryFromType();

		return (story, (int)category, 0);
	}

	/// <summary>
	/// True only if the target type has a name that is not already in existingTypes and the
	/// resource value maps to a valid element identifier.
	/// </summary>
	internal static bool IsNewValidStyle(
		this ResourceDetails resource,
		HashSet<string> existingTypes)
		=> resource.TargetType?.AssemblyQualifiedName != null
			&& !existingTypes.Contains(resource.TargetType.AssemblyQualifiedName)
			&& resource.ResourceValue.ToElementIdentifier() is { IsValid: true };

	/// <summary>
	/// Requires a non-null key, a type exactly equal to DataTemplate, and a DataTemplate value with
	/// a valid identifier.
	/// </summary>
	internal static bool IsValidDataTemplate(this ResourceDetails resource)
		=> resource is
		{
			Type: { } type,
			ResourceValue: DataTemplate instance,
			Key: not null
		} && type == typeof(DataTemplate)
			&& type.AssemblyQualifiedName != null
			&& instance.ToElementIdentifier() is { IsValid: true };
}
