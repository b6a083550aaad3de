/*
 * Builds the stories message from app types, resources and toolbox items. App stories come from
 * every type; each eligible control type reuses its app story or gets a new control story, plus
 * style stories from matching resources. Data-template and new-style stories come from resources.
 * Everything is merged, then sorted by each tuple's second and third components.
 */
using Uno.UI.HotDesign.Messages;
using Uno.UI.HotDesign.Models;

namespace Uno.UI.HotDesign.Stories;

internal static class StoriesCollector
{
	internal static StoriesResponseMessage Collect(IReadOnlyCollection<Type> appTypes, IReadOnlyCollection<ResourceDetails> resources, IEnumerable<ToolboxItem> toolboxItems)
	{
		var appStories = appTypes.SelectMany(type => type.CreateAssemblyStoryItemsFromType(StoriesTab.AppStories)).ToList();

		var controlStories = appTypes
			.Where(type => type.IsEligibleControlTypeForStory())
			.SelectMany(type =>
			{
				var found = type.GetFirstOrDefaultStoryItemForType(appStories);
				var story = found.storiesItem is null ? type.CreateControlStoryItemForType() : found;
				var styleStories = type.CreateStyleStoriesForTypeAndValidResource(story, resources);

				// A control that already has an app story contributes only its style stories, so
				// it is not listed twice.
				return found.storiesItem is null ? styleStories.Prepend(story) : styleStories;
			});

		var existingTypes = appTypes.GetExistingTypeNamesHashSet();
		var resourceStories = resources
			.Where(resource => resource.IsValidDataTemplate())
			.Select(resource => resource.CreateDataTemplateStory())
			.Concat(resources.Where(resource => resource.IsNewValidStyle(existingTypes)).Select(resource => resource.CreateNewStyleStory()));

		return new StoriesResponseMessage([.. toolboxItems
			.Select(item => item.CreateToolboxStory())
			.Concat(appStories)
			.Concat(controlStories)
			.Concat(resourceStories)
			.OrderBy(story => story.Item2)
			.ThenBy(story => story.Item3)
			.Select(story => story.Item1)]);
	}
}
