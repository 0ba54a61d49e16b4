using System;
using System.IO;
using System.Runtime.CompilerServices;
using Xunit;

// The engine stand-in keeps one player loop per process: tests run one at a time.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>Points the engine stand-in's run folder (persistent data, caches, PlayerPrefs) at a fresh temporary folder.</summary>
static class TestSetup
{
	public static readonly string RunDir = Path.Combine(Path.GetTempPath(), "rabbit-tests-" + Guid.NewGuid().ToString("N"));

	[ModuleInitializer]
	internal static void Init()
	{
		Directory.CreateDirectory(RunDir);
		Environment.SetEnvironmentVariable("RABBIT_RUN_DIR", RunDir);
	}
}
