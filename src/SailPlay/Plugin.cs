using System;
using System.Collections.Generic;
using Serilog;

namespace Plugin.SailPlay
{
	public static class Plugin
	{
		/// <summary>
		/// The entry point disposes the subscriptions, in reverse order, when it unloads.
		/// </summary>
		public static void Run(
			Stack<IDisposable> subscriptions,
			string projectName,
			string releaseType,
			string releaseVersion)
		{
			Log.Information("Run project:{ProjectName}, version:{ReleaseVersion}, env:{ReleaseType}, terminal:{TerminalName}",
				projectName,
				releaseVersion,
				releaseType,
				PluginContext.Operations.GetHostTerminal().Name);
		}

		public static void Stop()
		{
			Log.Information("Integration stopped.");
		}
	}
}
