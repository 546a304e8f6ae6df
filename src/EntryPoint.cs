/*
 * Host entry point that starts and stops the plugin. The constructor builds the Serilog logger,
 * initializes the SailPlay context and ViewSession, then passes the subscriptions stack to
 * Plugin.Run. Dispose stops the plugin, releases those subscriptions newest first, shuts
 * ViewSession down and flushes the logger.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Runtime.InteropServices;
using Awesome.Iiko.ViewSession;
using Plugin.Extensions;
using Resto.Front.Api;
using Resto.Front.Api.Attributes;
using Serilog;

namespace Plugin
{
	[PluginLicenseModuleId(Consts.PluginLicenseModuleId)]
	public sealed class EntryPoint : IFrontPlugin
	{
		/// <summary>
		/// This is a stack, so subscriptions are disposed in the reverse of the order they were
		/// pushed.
		/// </summary>
		private readonly Stack<IDisposable> subscriptions;

		public EntryPoint()
		{
			this.subscriptions = new Stack<IDisposable>();

			// An exception here goes to the host log and is swallowed, so construction still
			// succeeds, but every step after the failing one is skipped.
			try
			{
				InitializeComponents();
				ViewSession.Initialize();

				global::Plugin.SailPlay.Plugin.Run(
					subscriptions,
					Consts.ProjectName,
					Consts.ReleaseType,
					Consts.ReleaseVersion);

				// Warning meets the Sentry sink's minimum event level, so startup is sent as a
				// Sentry event and not only as a breadcrumb.
				Log.Warning("Start project:{ProjectName}, version:{ReleaseVersion}, env:{ReleaseType}",
					Consts.ProjectName,
					Consts.ReleaseVersion,
					Consts.ReleaseType);
			}
			catch (Exception exception)
			{
				PluginContext.Log.Error(exception.Message, exception);
			}
		}

		private void InitializeComponents()
		{
			InitializeLogger();
			global::Plugin.SailPlay.PluginContext.Initialize();
		}

		private static void InitializeLogger()
		{
			Log.Logger = new LoggerConfiguration()
				.Enrich.WithProperty("ProjectName", Consts.ProjectName)
				.Enrich.WithProperty("SourceName", Consts.SourceName)
				.Enrich.WithProperty("ReleaseVersion", Consts.ReleaseVersion)
				.Enrich.WithProperty("ReleaseType", Consts.ReleaseType)
				.WriteTo.Sentry(item =>
				{
					item.Dsn = Consts.SentryDsn;
					item.SendDefaultPii = true;
					item.StackTraceMode = Sentry.StackTraceMode.Enhanced;
					item.MaxBreadcrumbs = 100;
					item.Environment = Consts.ReleaseType;
					item.Release = Consts.ReleaseVersion;
					// Information and above become breadcrumbs on later events, and only Warning
					// and above are sent as events.
					item.MinimumBreadcrumbLevel = Serilog.Events.LogEventLevel.Information;
					item.MinimumEventLevel = Serilog.Events.LogEventLevel.Warning;
					item.DefaultTags.Add("ProjectName", Consts.ProjectName);
					item.DefaultTags.Add("SourceName", Consts.SourceName);
					item.DefaultTags.Add("ReleaseVersion", Consts.ReleaseVersion);
					item.DefaultTags.Add("ReleaseType", Consts.ReleaseType);
					AddIikoTags(item);
				})
				.WriteTo.IikoSink()
				.CreateLogger();
		}

		private static void AddIikoTags(Sentry.Serilog.SentrySerilogOptions item)
		{
			// The host is queried while the logger is built, so these tags stay fixed for the
			// logger's lifetime.
			var hostTerminal = PluginContext.Operations.GetHostTerminal();
			item.DefaultTags.Add("TerminalId", hostTerminal.Id.ToString());
			item.DefaultTags.Add("TerminalName", hostTerminal.Name);
			var hostRestaurant = PluginContext.Operations.GetHostRestaurant();
			item.DefaultTags.Add("RestaurantName", hostRestaurant.Name);
			item.DefaultTags.Add("DepartmentCode", hostRestaurant.DepartmentCode);
		}

		public void Dispose()
		{
			try
			{
				global::Plugin.SailPlay.Plugin.Stop();
			}
			catch (InvalidComObjectException)
			{
				// swallow
			}
			catch (Exception exception)
			{
				PluginContext.Log.Error(exception.Message, exception);
			}

			// Each Dispose has its own try, so one failing subscription does not stop the rest
			// from being released.
			while (this.subscriptions.Any())
			{
				try
				{
					this.subscriptions.Pop().Dispose();
				}
				catch (InvalidComObjectException)
				{
					// swallow
				}
				catch (Exception exception)
				{
					PluginContext.Log.Error(exception.Message, exception);
				}
			}

			try
			{
				ViewSession.Shutdown();
			}
			catch (Exception exception)
			{
				PluginContext.Log.Error(exception.Message, exception);
			}

			// The final message goes to the host log directly, because the Serilog logger has just
			// been closed.
			Log.CloseAndFlush();
			PluginContext.Log.Info("Plugin stopped.");
		}
	}
}
