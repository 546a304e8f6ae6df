// Stand-in for the view-session library that hosts the plug-in's WPF windows, which are not
// rebuilt: it only tells the host's terminal log that the session opened and closed.
using Resto.Front.Api;

namespace Awesome.Iiko.ViewSession
{
	public static class ViewSession
	{
		public static void Initialize()
		{
			PluginContext.Log.Info("View session opened.");
		}

		public static void Shutdown()
		{
			PluginContext.Log.Info("View session closed.");
		}
	}
}
