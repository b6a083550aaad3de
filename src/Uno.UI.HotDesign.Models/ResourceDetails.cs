/*
 * One app resource: key, resource type, optional target type and the value.
 */
namespace Uno.UI.HotDesign.Models;

public sealed record ResourceDetails(string? Key, Type Type, Type? TargetType, object? ResourceValue);
