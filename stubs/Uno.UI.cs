// Stand-in for Uno Platform's Uno.UI, which no registry here serves: only the members this project calls.
namespace Uno.UI;

public interface IBindableDependencyProperty;
