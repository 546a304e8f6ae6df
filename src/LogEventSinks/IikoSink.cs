using Resto.Front.Api;
using Serilog.Core;
using Serilog.Events;
using System;

namespace Plugin.LogEventSinks
{
	public class IikoSink : ILogEventSink
	{
		private readonly IFormatProvider _formatProvider;

		public IikoSink(IFormatProvider formatProvider)
		{
			_formatProvider = formatProvider;
		}

		public void Emit(LogEvent logEvent)
		{
			var message = logEvent.RenderMessage(_formatProvider);

			// Error and Fatal events keep their exception; Warning, Debug and Verbose all map to
			// Warn, and Information maps to Info.
			if (logEvent.Level >= LogEventLevel.Error && logEvent.Exception != null)
			{
				PluginContext.Log.Error(message, logEvent.Exception);
			}
			else if (logEvent.Level >= LogEventLevel.Error)
			{
				PluginContext.Log.Error(message);
			}
			else if (logEvent.Level == LogEventLevel.Information)
			{
				PluginContext.Log.Info(message);
			}
			else
			{
				PluginContext.Log.Warn(message);
			}
		}
	}
}
