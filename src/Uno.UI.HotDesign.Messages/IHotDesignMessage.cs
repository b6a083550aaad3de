/*
 * Marker interface for every message the broker passes.
 */
namespace Uno.UI.HotDesign.Messages;

public interface IHotDesignMessage;
