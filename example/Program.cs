// Plays the host's part: gives the plug-in a terminal log on standard output and a terminal and
// restaurant from the arguments, loads it as a licensed host would, and unloads it when standard
// input ends.
using System;
using Resto.Front.Api;

PluginContext.Log = new TerminalLog(Console.Out);
PluginContext.Operations = new OperationService
{
	Terminal = new Terminal { Id = Guid.NewGuid(), Name = args[0] },
	Restaurant = new Restaurant { Name = args[1], DepartmentCode = args[2] }
};

using (new Plugin.EntryPoint())
{
	Console.In.ReadToEnd();
}
