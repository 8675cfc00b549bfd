/*
 * Turns arguments shaped like -name=value into case-insensitive name/value entries and ignores
 * arguments without a leading dash.
 */
using System;
using System.Collections.Generic;

namespace Iris.IfxLite
{
	public class CommandLineArgs : Dictionary<string, string>
	{
		public CommandLineArgs(string[] args)
			: base(StringComparer.OrdinalIgnoreCase)
		{
			foreach (string arg in args)
			{
				if (arg.StartsWith("-"))
				{
					string[] parts = arg.Substring(1).Split('=', 2);
					// The split limit of 2 keeps any later '=' in the value, a bare -name stores
					// an empty string, and a repeated name overwrites the earlier entry.
					this[parts[0]] = parts.Length > 1 ? parts[1] : string.Empty;
				}
			}
		}
	}
}
