/*
 * Asks for a file name on the command line. It joins relative names to the initial directory and,
 * for opening, repeats the prompt until the file exists.
 */
using System;
using System.IO;

namespace NordaRia.EditorInput
{
	public abstract partial class PromptFileOptions
	{
		private const int OpenFileFlag = 0x10000;

		// Asks for the file name on the command line (the host shows no file dialog).
		// Enter takes InitialFileName; the extension is the first one of Filter.
		internal PromptFileNameResult DoIt()
		{
			bool forOpen = (this.mnFlags & OpenFileFlag) != 0;
			string defaultName = this.mInitialFileName;
			// A relative default name is joined to the initial directory; a rooted one is kept as
			// it is.
			if (defaultName != null && this.mInitialDirectory != null && !Path.IsPathRooted(defaultName))
			{
				defaultName = Path.Combine(this.mInitialDirectory, defaultName);
			}
			string prompt = (this.mMessage ?? "").TrimStart('\n');
			// A message without a closing colon gets ": " added.
			if (!prompt.TrimEnd().EndsWith(":"))
			{
				prompt += ": ";
			}
			while (true)
			{
				string fileName;
				int status = Module1.gcedGetFileD(prompt, defaultName, FilterExtension(), this.mnFlags, out fileName);
				if (status != (int)PromptStatus.OK)
				{
					// An empty answer stays None; any other failure becomes Cancel.
					return new PromptFileNameResult(status == (int)PromptStatus.None ? PromptStatus.None : PromptStatus.Cancel, null, false);
				}
				if (this.mInitialDirectory != null && !Path.IsPathRooted(fileName))
				{
					fileName = Path.Combine(this.mInitialDirectory, fileName);
				}
				// Save prompts accept any name; open prompts report a missing file and ask again.
				if (!forOpen || File.Exists(fileName))
				{
					return new PromptFileNameResult(PromptStatus.OK, fileName, false);
				}
				Module1.gcutPrintf("ファイルが見つかりません: " + fileName + Environment.NewLine);
			}
		}

		// "Drawing (*.dwg)|*.dwg|All (*.*)|*.*" -> "dwg"
		private string FilterExtension()
		{
			if (string.IsNullOrEmpty(this.mFilter))
			{
				return null;
			}
			string[] parts = this.mFilter.Split('|');
			string pattern = parts.Length > 1 ? parts[1] : parts[0];
			pattern = pattern.Split(';')[0].Trim();
			int dot = pattern.LastIndexOf('.');
			// No dot, a trailing dot or a wildcard after the dot gives no extension, so "*.*"
			// gives null and "*.txt;*.csv" gives "txt".
			if (dot < 0 || dot == pattern.Length - 1 || pattern.IndexOf('*', dot) >= 0)
			{
				return null;
			}
			return pattern.Substring(dot + 1);
		}
	}
}
