/*
 * Each test points the host's terminal log at an in-memory writer, gives the host a terminal and a
 * restaurant, loads and unloads an EntryPoint, and then checks the logged lines. The last test
 * checks that the IikoSink maps Serilog levels to terminal log levels and formats values with the
 * given culture.
 */
using System;
using System.Globalization;
using System.IO;
using System.Linq;
using Plugin.Extensions;
using Resto.Front.Api;
using Serilog;
using Xunit;

namespace Plugin.Tests
{
	// One class, so the tests that share the host's static context run one at a time.
	public class EntryPointTests
	{
		private readonly StringWriter log = new StringWriter();

		public EntryPointTests()
		{
			PluginContext.Log = new TerminalLog(this.log);
		}

		private string[] Lines()
		{
			// Removing empty entries drops the empty piece after the final newline. Exceptions are
			// flattened to one line, so each log call stays a single element.
			return this.log.ToString().Split(new[] { Environment.NewLine }, StringSplitOptions.RemoveEmptyEntries);
		}

		private string[] StartAndStop(Restaurant restaurant)
		{
			PluginContext.Operations = new OperationService
			{
				Terminal = new Terminal { Id = Guid.NewGuid(), Name = "Till 1" },
				Restaurant = restaurant
			};
			// Constructing and disposing right away covers a whole load and unload.
			new EntryPoint().Dispose();
			return Lines();
		}

		[Fact]
		public void StartsAndStops()
		{
			var lines = StartAndStop(new Restaurant { Name = "Cafe", DepartmentCode = "D-01" });

			Assert.Contains(lines, line => line.StartsWith("Warn: Start project:"));
			Assert.DoesNotContain(lines, line => line.StartsWith("Error"));
			Assert.Equal("Info: Plugin stopped.", lines.Last());
		}

		[Fact]
		public void FailedHostCallAtStartIsLoggedAndStopStillRuns()
		{
			// A null restaurant must make start fail, yet the stop message still comes last.
			var lines = StartAndStop(null);

			// The message is taken from a new exception, so the assertion holds under any runtime
			// language.
			var message = new NullReferenceException().Message;
			Assert.Contains(lines, line => line.StartsWith($"Error: {message} System.NullReferenceException: {message}"));
			Assert.DoesNotContain(lines, line => line.StartsWith("Warn: Start project:"));
			Assert.Equal("Info: Plugin stopped.", lines.Last());
		}

		[Fact]
		public void SinkMapsLevelsAndRendersWithTheGivenProvider()
		{
			using (var logger = new LoggerConfiguration()
				.MinimumLevel.Debug()
				.WriteTo.IikoSink(new CultureInfo("de-DE"))
				.CreateLogger())
			{
				logger.Error(new InvalidOperationException("boom"), "Error {Value}", 1.5);
				logger.Error("Error {Value}", 1.5);
				logger.Information("Information {Value}", 1.5);
				logger.Warning("Warning {Value}", 1.5);
				logger.Fatal(new InvalidOperationException("bang"), "Fatal {Value}", 1.5);
				logger.Debug("Debug {Value}", 1.5);
			}

			// Fatal comes out as Error and Debug as Warn.
			Assert.Equal(new[]
			{
				"Error: Error 1,5 System.InvalidOperationException: boom",
				"Error: Error 1,5",
				"Info: Information 1,5",
				"Warn: Warning 1,5",
				"Error: Fatal 1,5 System.InvalidOperationException: bang",
				"Warn: Debug 1,5"
			}, Lines());
		}
	}
}
