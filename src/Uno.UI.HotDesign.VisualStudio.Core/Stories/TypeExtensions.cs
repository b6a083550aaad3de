#if HOT_DESIGN
using Uno.UI.HotDesign.Models;
#else
using Microsoft.CodeAnalysis.Uno.UI.HotDesign.Models;
#endif
using SkiaSharp;
using Uno.UI.HotDesign.Messages;
using Microsoft.UI.Xaml;
using Microsoft.UI.Xaml.Controls;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using Windows.Storage;

namespace Uno.UI.HotDesign.Stories;

internal static class TypeExtensions
{
	#region Create AppStoriesCategory from Type as bucket
	/// <summary>
	/// Maps the type to a AppStoriesCategory for the infobar breadcrumb as a feather
	/// </summary>
	/// <param name="type"></param>
	/// <returns></returns>
	internal static AppStoriesCategory GetAppStoryCategoryFromType(this Type type)
	{
		return
			type.IsAssignableTo(typeof(Page)) ? AppStoriesCategory.Pages :
			type.IsAssignableTo(typeof(UserControl)) ? AppStoriesCategory.UserControls :
			type.IsAssignableTo(typeof(DataTemplate)) ? AppStoriesCategory.DataTemplates :
			type.IsAssignableTo(typeof(Control)) ? AppStoriesCategory.Controls :
			AppStoriesCategory.None;
	}
	#endregion

	#region Create Stories from Type
	internal static IEnumerable<(StoriesItem storiesItem, int categoryIndex, int initialStoriesBookIndex)> CreateStyleStoriesForTypeAndValidResource(this Type type, ( StoriesItem storyItem, int categoryIndex, int initialStoriesBookIndex ) storyItem, IEnumerable<ResourceDetails> availableResources)
	{
		return availableResources
			.Where(r => r.TargetType?.AssemblyQualifiedName == type.AssemblyQualifiedName && r.ResourceValue.ToElementIdentifier()?.IsValid == true)
			.Select(r => (new StoriesItem(
				fullyQualifiedStoryTypeName: storyItem.storyItem.FullyQualifiedStoryTypeName,
				storyName: "Default",
				fullyQualifiedControlTypeName: storyItem.storyItem.FullyQualifiedControlTypeName,
				"",
				styleKey: r.Key,
				namespaces: storyItem.storyItem.Namespaces,
				storiesTab: StoriesTab.Controls,
				categoryName: storyItem.storyItem.CategoryName,
				subCategoryName: default,
				false,
				false,
				null,
				true,
				false
			), storyItem.categoryIndex, storyItem.initialStoriesBookIndex));
	}

	internal static IEnumerable<(StoriesItem storiesItem, int categoryIndex, int initialStoriesBookIndex)> CreateStyleStoriesForType(this Type type, ( StoriesItem storyItem, int categoryIndex, int initialStoriesBookIndex ) storyItem, IEnumerable<ResourceDetails> styleResources)
	{
		return styleResources.Where(r => r.TargetType?.AssemblyQualifiedName == type.AssemblyQualifiedName).Select(resource => (new StoriesItem(
			fullyQualifiedStoryTypeName: storyItem.storyItem.FullyQualifiedStoryTypeName,
			storyName: "Default",
			fullyQualifiedControlTypeName: storyItem.storyItem.FullyQualifiedControlTypeName,
			xaml: storyItem.storyItem.Xaml,
			styleKey: resource.Key,
			namespaces: storyItem.storyItem.Namespaces,
			storiesTab: StoriesTab.Styles,
			categoryName: storyItem.storyItem.CategoryName,
			null,
			false,
			false,
			null,
			true,
			false
			), storyItem.categoryIndex, storyItem.initialStoriesBookIndex));
	}

	internal static (StoriesItem storiesItem, int categoryIndex, int initialStoriesBookIndex) CreateControlStoryItemForType(this Type type)
	{
		var xaml = type.GetElementXaml(namespaces: null, out var namespaces);
		var category = type.GetAppStoryCategoryFromType();
		var storyItem = new StoriesItem(
			fullyQualifiedStoryTypeName: type.AssemblyQualifiedName ?? "",
			storyName: "Default",
			fullyQualifiedControlTypeName: type.AssemblyQualifiedName ?? "",
			xaml: xaml,
			styleKey: null,
			namespaces,
			storiesTab: StoriesTab.Controls,
			categoryName: category.GetDescription(),
			null,
			false,
			false,
			null,
			false,
			false
		);
		return (storyItem, (int)category, InitialStoriesBookIndex: 0);
	}

	/// <summary>
	/// Creates a story from a AppStory attribute or all stories based on a StoryGroup
	/// </summary>
	/// <param name="type"></param>
	/// <param name="storiesTab"></param>
	/// <returns></returns>
	internal static IReadOnlyCollection<(StoriesItem storiesItem, int categoryIndex, int initialStoriesBookIndex)> CreateAssemblyStoryItemsFromType(this Type type, StoriesTab storiesTab)
	{
		// if there is a StoryGroup we walk through all the stories in this group and add them as items (not checking them for the control type).
		if (type.IsAssignableTo(typeof(StoryGroup)))
		{
			if (Activator.CreateInstance(type) is StoryGroup createdGroup)
			{
				return CreateStoriesFromGroup(type, createdGroup, storiesTab);
			}
		}

		// if there is a StoryAttribute we search for the matching control
		var storyAttribute = type.GetCustomAttribute<StoryAttribute>();
		if (storyAttribute is not null && storyAttribute.ControlType is { } controlType)
		{
			return new []{ CreateStoryFromAttribute(type, storiesTab, storyAttribute, controlType) };
		}

		// no story defined in this assembly, empty collection
		return Array.Empty<(StoriesItem storiesItem, int categoryIndex, int initialStoriesBookIndex)>();
	}

	private static IReadOnlyCollection<(StoriesItem storiesItem, int categoryIndex, int initialStoriesBookIndex)> CreateStoriesFromGroup(Type type, StoryGroup group, StoriesTab storiesTab)
	{
		var items = new List<(StoriesItem, int, int)>();
		items.AddRange(group.Stories.Select(story =>
		{
			var storyType = story.Content.GetType();
			var storyCategory = storyType.GetAppStoryCategoryFromType();
			return (new StoriesItem(
				fullyQualifiedStoryTypeName: type.AssemblyQualifiedName ?? "",
				storyName: story.StoryName ?? type.Name + "_" + storyType.Name,
				fullyQualifiedControlTypeName: storyType.AssemblyQualifiedName ?? "", 
				"",
				null,
				null,
				storiesTab,
				categoryName: storyCategory.GetDescription(),
				null,
				false,
				false,
				null,
				false,
				false
				), (int)storyCategory, InitialStoriesBookIndex: 0);
		}));

		return items;
	}

	private static (StoriesItem storiesItem, int categoryIndex, int initialStoriesBookIndex) CreateStoryFromAttribute(Type type, StoriesTab storiesTab, StoryAttribute storyAttribute, Type controlType)
	{
		// if there is a StoryAttribute we search for the matching control
		var xaml = controlType.GetElementXaml(namespaces: null, out var namespaces);
		var isDataTemplate = storyAttribute.DataTemplateKey is not null;
			var category = isDataTemplate
				? AppStoriesCategory.DataTemplates
				: controlType.GetAppStoryCategoryFromType();
		var storyItem = new StoriesItem(
			fullyQualifiedStoryTypeName: type.AssemblyQualifiedName ?? "",
			storyName: storyAttribute.Name,
			fullyQualifiedControlTypeName: controlType.AssemblyQualifiedName ?? "",
			xaml: xaml,
			styleKey: isDataTemplate ? storyAttribute.Name : storyAttribute.StyleKey,
			namespaces: namespaces,
			storiesTab: storiesTab,
			categoryName: category.GetDescription(),
			null,
			isDataTemplate,
			false,
			null,
			false,
			false
		);
		return (storyItem, (int)category, InitialStoriesBookIndex: 0);
	}

	#endregion

	#region Assembly helpers

	internal static bool IsEligibleControlTypeForStory(this Type type) => type.IsPublic && type.IsSubclassOf(typeof(Control)) && !type.IsAssignableTo(typeof(Story)) && !type.IsAssignableTo(typeof(StoryGroup));


	internal static HashSet<string> GetExistingTypeNamesHashSet(this IEnumerable<Type> typesList) => typesList.Where(t => t?.AssemblyQualifiedName is not null).Select(t => t.AssemblyQualifiedName!).ToHashSet();

	#endregion

	internal static (StoriesItem storiesItem, int categoryIndex, int initialStoriesBookIndex) GetFirstOrDefaultStoryItemForType(this Type type, IReadOnlyCollection<(StoriesItem storiesItem, int categoryIndex, int initialStoriesBookIndex)> storiesItems)
	{
		return storiesItems.FirstOrDefault(e => e.storiesItem.FullyQualifiedStoryTypeName == type.AssemblyQualifiedName);
	}
}
