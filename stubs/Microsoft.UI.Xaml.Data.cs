// Stand-in for Uno Platform's WinUI (Microsoft.UI.Xaml.Data), which no registry here serves: only the members this project calls.
namespace Microsoft.UI.Xaml.Data;

[AttributeUsage(AttributeTargets.Class)]
public sealed class BindableAttribute : Attribute;
