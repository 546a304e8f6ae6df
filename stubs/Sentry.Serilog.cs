// Small replacement for the Sentry sink for Serilog (Sentry.Serilog, not served here): it hands
// each event on to the Sentry SDK.
using System;
using Sentry.Serilog;
using Serilog.Configuration;
using Serilog.Core;
using Serilog.Events;

namespace Sentry.Serilog
{
	public class SentrySerilogOptions : SentryOptions
	{
		public LogEventLevel MinimumBreadcrumbLevel { get; set; }
		public LogEventLevel MinimumEventLevel { get; set; }
	}

	/// <summary>
	/// Captures events at or above the minimum event level and adds those at or above the
	/// minimum breadcrumb level as breadcrumbs; disposing it disposes the SDK, which flushes.
	/// </summary>
	public sealed class SentrySink : ILogEventSink, IDisposable
	{
		// Indexed by LogEventLevel, Verbose to Fatal.
		private static readonly SentryLevel[] EventLevels =
			{ SentryLevel.Debug, SentryLevel.Debug, SentryLevel.Info, SentryLevel.Warning, SentryLevel.Error, SentryLevel.Fatal };
		private static readonly BreadcrumbLevel[] BreadcrumbLevels =
			{ BreadcrumbLevel.Debug, BreadcrumbLevel.Debug, BreadcrumbLevel.Info, BreadcrumbLevel.Warning, BreadcrumbLevel.Error, BreadcrumbLevel.Fatal };

		private readonly SentrySerilogOptions options;
		private readonly IDisposable sdk;

		public SentrySink(SentrySerilogOptions options)
		{
			this.options = options;
			this.sdk = SentrySdk.Init(options);
		}

		public void Emit(LogEvent logEvent)
		{
			var message = logEvent.RenderMessage();
			if (logEvent.Level >= this.options.MinimumEventLevel)
			{
				SentrySdk.CaptureEvent(new SentryEvent(logEvent.Exception)
				{
					Message = message,
					Level = EventLevels[(int)logEvent.Level]
				});
			}

			if (logEvent.Level >= this.options.MinimumBreadcrumbLevel)
			{
				SentrySdk.AddBreadcrumb(message, level: BreadcrumbLevels[(int)logEvent.Level]);
			}
		}

		public void Dispose()
		{
			this.sdk.Dispose();
		}
	}
}

namespace Serilog
{
	public static class SentrySinkExtensions
	{
		public static LoggerConfiguration Sentry(
			this LoggerSinkConfiguration loggerConfiguration,
			Action<SentrySerilogOptions> configure)
		{
			var options = new SentrySerilogOptions();
			configure(options);
			return loggerConfiguration.Sink(new SentrySink(options));
		}
	}
}
