/*
 * Checks the install directory, data directory and flavour arguments, then writes the
 * configuration files through ClarionDirCfgWriterInfo and prints a banner followed by its results.
 * Each argument check appends to one shared error buffer and returns whether it passed, so all
 * failures are reported together. On any failure, the syntax text is put in front of the collected
 * errors and printed instead of writing anything.
 */
using System;
using System.Text;
using System.IO;
using Iris.IfxLite;
using Iris.Clarion.Config;


namespace ClarionCfgWriter
{
	class Program
	{
		public const string ARG_INSTALLDIR = "InstallDir";
		public const string ARG_DATADIR = "DataDir";
		public const string ARG_FLAVOUR = "Flavour";


		static void Main(string[] args)
		{
			CommandLineArgs cmdArgs = new CommandLineArgs(args);

			StringBuilder errors = new StringBuilder();
			bool runningAML = true;
			string installDir = string.Empty;
			string dataDir = string.Empty; 
			string flavour = string.Empty;

			// The &= form still runs each later check when an earlier one has failed, so every
			// problem is gathered in errors in a single run.
			bool validArgs = CheckForMissingArg(cmdArgs, errors, ARG_INSTALLDIR, true, out installDir);

			validArgs &= CheckForMissingArg(cmdArgs, errors, ARG_DATADIR, true, out dataDir);


			// Flavour is checked only for presence, not as a path, and matching is
			// case-insensitive, so "aml" selects AML and "Pcsr" sets runningAML to false.
			bool validFlavour = CheckForMissingArg(cmdArgs, errors, ARG_FLAVOUR, false, out flavour);
			if (validFlavour)
			{
				// branch on flavour to make sure it's valid
				if (string.Equals(cmdArgs[ARG_FLAVOUR], "AML", StringComparison.OrdinalIgnoreCase))
				{
					runningAML = true;
				}
				else if (string.Equals(cmdArgs[ARG_FLAVOUR], "PCSR", StringComparison.OrdinalIgnoreCase))
				{
					runningAML = false;
				}
				else
				{
					errors.AppendLine().AppendFormat("Invalid flavour parameter [{0}]. Valid flavours are 'AML' or 'PCSR'", flavour).AppendLine();
					validFlavour = false;
				} 
			}

			// A missing or unrecognised flavour alone is enough to block writing.
			validArgs &= validFlavour;

			if (validArgs)
			{
				ClarionDirCfgWriterInfo cdcwi = new ClarionDirCfgWriterInfo(runningAML, installDir, dataDir);
				string results = cdcwi.WriteConfigFiles();

				// add basic banner to feedback
				StringBuilder cmdOut = 
				   new StringBuilder()
					  .AppendLine()
					  .AppendLine("Contoso ClarionCfgWriter v1.0")
					  .AppendLine()
					  .AppendLine(results);

				Console.WriteLine(cmdOut.ToString());
			}
			else
			{
				// we didn't have enough arguments, so add syntax
				AddSyntax(errors);

				// add other output
				Console.WriteLine(errors.ToString());
			}


		}


		private static void AddSyntax(StringBuilder errors)
		{
			StringBuilder sb = new StringBuilder();

			string argSyntax = 
				new StringBuilder()
                     .Append("-")
                     .Append(ARG_INSTALLDIR)
                     .Append("=")
				     .Append('\"')
				     .Append("<installdir>")
				     .Append('\"')
					 .Append(" -")
                     .Append(ARG_DATADIR)
                     .Append("=")
					 .Append('\"')
					 .Append("<datadir>")
					 .Append('\"')
					 .Append(" -")
                     .Append(ARG_FLAVOUR)
                     .Append("=AML|PCSR")
					 .ToString();

			sb.AppendLine()
				.AppendLine("Contoso ClarionCfgWriter v1.0")
				.AppendLine("SYNTAX:")
				.AppendLine()
				.Append("ClarionCfgWriter "+argSyntax)
				.AppendLine()
				.AppendLine();

			// Inserting at index 0 puts the syntax block above the errors already gathered rather
			// than after them.
			errors.Insert(0, sb);

		}


		/// <summary>
		/// Returns false if the argument is absent, or, for path arguments, if PathsEx.ValidatePath
		/// clears result or the directory is not found, each case adding its own message; argValue
		/// is the trimmed value, or empty when the argument is missing.
		/// </summary>
		private static bool CheckForMissingArg(CommandLineArgs cmdArgs, StringBuilder errors, string argName, bool isPathArg, out string argValue)
		{
			argValue = string.Empty;
			bool result = cmdArgs.ContainsKey(argName);

			if (!result)
			{
				errors.AppendLine().AppendFormat("Missing ["+argName+"] parameter").AppendLine();
			}
			else
			{
				argValue = cmdArgs[argName].Trim();
				if (isPathArg)
				{
					PathsEx.ValidatePath(argValue, errors, ref result);

					if (result)
					{
						// The existence check is reached only after the path has passed
						// validation, so an invalid path gets the "is invalid" message instead.
						result = Directory.Exists(argValue);
						if (!result)
						{
							errors.AppendLine()
								.AppendFormat("Directory [{0}] for parameter ["+argName+"] does not exist", argValue)
								.AppendLine();
						}
					}
					else
					{
						errors.AppendLine()
							.AppendFormat("Directory [{0}] for parameter ["+argName+"] is invalid", argValue)
							.AppendLine();
					}
				}
			}

			return result;
		}

	}
}
