#if HOT_DESIGN
using Uno.UI.HotDesign.Models;
#else
using Microsoft.CodeAnalysis.Uno.UI.HotDesign.Models;
#endif
using Uno.UI.HotDesign.Messages;

namespace Uno.UI.HotDesign.Stories;

using System.ComponentModel;
using Microsoft.UI.Xaml.Controls;
using Microsoft.UI.Xaml;

[EditorBrowsable(EditorBrowsableState.Never)]
internal sealed class StoriesView : BaseToolWindowControl
{
	private StoriesViewModel ViewModel => (StoriesViewModel)DataContext;

	public StoriesView()
	{
		DefaultStyleKey = typeof(StoriesView);
		var registration = MessageBroker.Register("StoriesView-Analytics");
		var analyticsService = new Uno.UI.HotDesign.Logic.Analytics.AnalyticsService(registration);
		DataContext = new StoriesViewModel(analyticsService);
	}
}
