/*
 * Checks a path for being blank or holding invalid characters, appending a message and clearing
 * result on failure. Result is never set back to true, so one flag can gather several checks.
 */
using System.IO;
using System.Text;

namespace Iris.IfxLite
{
	public static class PathsEx
	{
		public static void ValidatePath(string path, StringBuilder errors, ref bool result)
		{
			if (string.IsNullOrWhiteSpace(path))
			{
				errors.AppendLine().AppendFormat("Path [{0}] is empty", path).AppendLine();
				result = false;
			}
			else if (path.IndexOfAny(Path.GetInvalidPathChars()) >= 0)
			{
				errors.AppendLine().AppendFormat("Path [{0}] holds an invalid character", path).AppendLine();
				result = false;
			}
		}
	}
}
