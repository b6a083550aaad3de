/*
 * Asks for a new story for a control type name, with an optional style key.
 */
namespace Uno.UI.HotDesign.Messages;

public sealed record AddStoryMessage(string ControlTypeName, string? StyleKey) : IHotDesignMessage;
