// Stand-in for the host's API, Resto.Front.Api: the host program is not rebuilt; only what the
// plug-in calls, set by whoever plays the host.
using System;
using System.IO;

namespace Resto.Front.Api
{
	public interface IFrontPlugin : IDisposable
	{
	}

	public static class PluginContext
	{
		public static TerminalLog Log { get; set; }
		public static OperationService Operations { get; set; }
	}

	/// <summary>
	/// Writes one line a call: its level, then the message, and an error's exception after it.
	/// </summary>
	public sealed class TerminalLog
	{
		private readonly TextWriter writer;

		public TerminalLog(TextWriter writer)
		{
			this.writer = writer;
		}

		public void Info(string message)
		{
			Write("Info", message);
		}

		public void Warn(string message)
		{
			Write("Warn", message);
		}

		public void Error(string message)
		{
			Write("Error", message);
		}

		public void Error(string message, Exception exception)
		{
			Write("Error", message + " " + exception.ToString().Replace(Environment.NewLine, " "));
		}

		private void Write(string level, string message)
		{
			this.writer.WriteLine(level + ": " + message);
		}
	}

	/// <summary>
	/// Answers the terminal and restaurant that the host was given.
	/// </summary>
	public sealed class OperationService
	{
		public Terminal Terminal { get; set; }
		public Restaurant Restaurant { get; set; }

		public Terminal GetHostTerminal()
		{
			return Terminal;
		}

		public Restaurant GetHostRestaurant()
		{
			return Restaurant;
		}
	}

	public sealed class Terminal
	{
		public Guid Id { get; set; }
		public string Name { get; set; }
	}

	public sealed class Restaurant
	{
		public string Name { get; set; }
		public string DepartmentCode { get; set; }
	}
}

namespace Resto.Front.Api.Attributes
{
	[AttributeUsage(AttributeTargets.Class)]
	public sealed class PluginLicenseModuleIdAttribute : Attribute
	{
		public PluginLicenseModuleIdAttribute(int moduleId)
		{
			ModuleId = moduleId;
		}

		public int ModuleId { get; }
	}
}
