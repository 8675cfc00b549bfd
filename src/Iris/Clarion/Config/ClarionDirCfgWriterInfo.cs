/*
 * Builds a small INI-style text with one section header and the install and data directories, then
 * writes that same text as the config file into each of the two directories. Each write reports
 * success or failure as one line in the returned string instead of throwing.
 */
using System;
using System.IO;
using System.Text;

namespace Iris.Clarion.Config
{
	public class ClarionDirCfgWriterInfo
	{
		public const string CFG_FILENAME = "ClarionDir.cfg";

		private readonly bool runningAML;
		private readonly string installDir;
		private readonly string dataDir;

		public ClarionDirCfgWriterInfo(bool runningAML, string installDir, string dataDir)
		{
			this.runningAML = runningAML;
			this.installDir = installDir;
			this.dataDir = dataDir;
		}

		public string WriteConfigFiles()
		{
			// For runningAML true, installDir /a and dataDir /b, the text is "[AML]",
			// "InstallDir=/a" and "DataDir=/b", each followed by Environment.NewLine; false gives
			// "[PCSR]".
			string text =
				new StringBuilder()
					.Append('[')
					.Append(runningAML ? "AML" : "PCSR")
					.AppendLine("]")
					.Append("InstallDir=")
					.AppendLine(installDir)
					.Append("DataDir=")
					.AppendLine(dataDir)
					.ToString();

			StringBuilder results = new StringBuilder();
			// The install directory is written first, and a failure there does not stop the data
			// directory write.
			WriteConfigFile(installDir, text, results);
			WriteConfigFile(dataDir, text, results);
			return results.ToString();
		}

		private static void WriteConfigFile(string dir, string text, StringBuilder results)
		{
			string path = Path.Combine(dir, CFG_FILENAME);
			try
			{
				File.WriteAllText(path, text);
				results.AppendFormat("Wrote [{0}]", path).AppendLine();
			}
			catch (Exception ex)
			{
				// Any exception, such as a missing directory, becomes a result line, so the caller
				// sees the outcome of both writes.
				results.AppendFormat("Failed to write [{0}]: {1}", path, ex.Message).AppendLine();
			}
		}
	}
}
