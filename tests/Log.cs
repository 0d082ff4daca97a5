using System;
using System.IO;
using Xunit;

// The stand-ins hold static state (input, device, service), so tests run one at a time.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

static class Log
{
    /// <summary>
    /// What the action writes to the console, where the engine stand-in logs.
    /// </summary>
    public static string Of(Action action)
    {
        TextWriter console = Console.Out;
        StringWriter log = new StringWriter();
        Console.SetOut(log);
        try { action(); }
        finally { Console.SetOut(console); }
        return log.ToString();
    }
}
