/*
 * Constants for licensing, log destinations, and the tags attached to Serilog and Sentry logs.
 */
namespace Plugin
{
	public static class Consts
	{
		/// <summary>
		/// Read by the PluginLicenseModuleId attribute on EntryPoint.
		/// </summary>
		public const int PluginLicenseModuleId = 21016318;

		public const string SentryDsn = "https://public-key-placeholder@sentry.example/0";
		public const string ElkUrl = "https://logs.example";
		public const string ReleaseVersion = "10.7.8";
		public const string ReleaseType = "dev";
		public const string ProjectName = "iiko-sailplay";
		public const string SourceName = "plugin";

		public const string PluginName = "Plugin.SailPlay";
	}
}
