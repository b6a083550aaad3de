global using App = Microsoft.UI.Xaml.Application;
global using DataTemplate = Microsoft.UI.Xaml.DataTemplate;
global using IBindableDependencyProperty = Uno.UI.IBindableDependencyProperty;
global using UIElement = Microsoft.UI.Xaml.UIElement;
