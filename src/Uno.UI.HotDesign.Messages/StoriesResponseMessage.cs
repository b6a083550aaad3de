/*
 * Carries the full collected set of story items.
 */
using Uno.UI.HotDesign.Models;

namespace Uno.UI.HotDesign.Messages;

public sealed record StoriesResponseMessage(IReadOnlyCollection<StoriesItem> Stories) : IHotDesignMessage;
