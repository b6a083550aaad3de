/*
 * Base control type for tool windows; adds nothing to Control.
 */
using Microsoft.UI.Xaml.Controls;

namespace Uno.UI.HotDesign;

public class BaseToolWindowControl : Control;
