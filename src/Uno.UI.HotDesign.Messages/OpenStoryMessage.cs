/*
 * Names the story item to be opened.
 */
using Uno.UI.HotDesign.Models;

namespace Uno.UI.HotDesign.Messages;

public sealed record OpenStoryMessage(StoriesItem Story) : IHotDesignMessage;
