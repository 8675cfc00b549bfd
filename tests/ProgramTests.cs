/*
 * Runs the program's entry point in-process with console output redirected, then checks the files
 * and messages for a valid run, a run with rejected parameters, and a data directory that cannot
 * be written.
 */
using System;
using System.IO;
using Iris.Clarion.Config;
using Iris.IfxLite;
using Xunit;

namespace ClarionCfgWriter.Tests
{
	public class ProgramTests
	{
		private static string Run(params string[] args)
		{
			StringWriter output = new StringWriter();
			TextWriter console = Console.Out;
			// Console.Out is process-wide, so it is restored in finally even if the entry point
			// throws; otherwise later tests would keep writing into this StringWriter.
			Console.SetOut(output);
			try
			{
				typeof(CommandLineArgs).Assembly.EntryPoint.Invoke(null, new object[] { args });
			}
			finally
			{
				Console.SetOut(console);
			}
			return output.ToString();
		}

		private static string NewTempDir()
		{
			// Each call creates a new, uniquely named directory under the system temp folder, so
			// tests never see each other's files.
			return Directory.CreateTempSubdirectory().FullName;
		}

		[Fact]
		public void WritesConfigFilesForFlavour()
		{
			string installDir = NewTempDir();
			string dataDir = NewTempDir();
			string expected = "[AML]" + Environment.NewLine + "InstallDir=" + installDir + Environment.NewLine + "DataDir=" + dataDir + Environment.NewLine;

			string output = Run("-installdir=" + installDir, "-datadir=" + dataDir, "-flavour=aml");

			Assert.Contains("Contoso ClarionCfgWriter v1.0", output);
			Assert.Equal(expected, File.ReadAllText(Path.Combine(installDir, ClarionDirCfgWriterInfo.CFG_FILENAME)));
			Assert.Equal(expected, File.ReadAllText(Path.Combine(dataDir, ClarionDirCfgWriterInfo.CFG_FILENAME)));
		}

		[Fact]
		public void PrintsSyntaxWithEveryError()
		{
			string dataDir = NewTempDir();

			// The option names differ in case from the first test, which the case-insensitive
			// argument dictionary accepts.
			string output = Run("-InstallDir=", "-DataDir=" + dataDir, "-Flavour=XYZ");

			Assert.Contains("SYNTAX:", output);
			Assert.Contains("Directory [] for parameter [InstallDir] is invalid", output);
			Assert.Contains("Invalid flavour parameter [XYZ]", output);
			// Nothing is written when any parameter is rejected, even though the data directory
			// itself is valid.
			Assert.Empty(Directory.GetFiles(dataDir));
		}

		[Fact]
		public void ReportsFileThatCannotBeWritten()
		{
			string installDir = NewTempDir();
			// This subdirectory is never created, so the second write fails while the first still
			// succeeds.
			string dataDir = Path.Combine(installDir, "missing");

			string results = new ClarionDirCfgWriterInfo(false, installDir, dataDir).WriteConfigFiles();

			Assert.True(File.Exists(Path.Combine(installDir, ClarionDirCfgWriterInfo.CFG_FILENAME)));
			Assert.Contains("Failed to write [" + Path.Combine(dataDir, ClarionDirCfgWriterInfo.CFG_FILENAME) + "]", results);
		}
	}
}
