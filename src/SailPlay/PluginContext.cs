using Resto.Front.Api;

namespace Plugin.SailPlay
{
	public static class PluginContext
	{
		/// <summary>
		/// The host's operations, kept for the integration by Initialize.
		/// </summary>
		public static OperationService Operations { get; private set; }

		public static void Initialize()
		{
			Operations = Resto.Front.Api.PluginContext.Operations;
		}
	}
}
