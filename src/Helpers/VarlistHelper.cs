using OMSIVariableListGenerator.Model;
using System.Text;

namespace OMSIVariableListGenerator.Helpers;
public static class VarlistHelper
{
	/// <summary>
	/// Generates the varlist file.
	/// </summary>
	/// <param name="scriptFiles">A sequence of <see cref="ScriptFile"/> objects.</param>
	/// <param name="splitFiles">If <see langword="true"/>, then it will make a varlist text file for each script. Else, it will make two files, one for floats and one for strings.</param>
	/// <returns>The list of generated file paths.</returns>
	public static async Task<VarlistGenerationResult> GenerateVarlist(IEnumerable<ScriptFile> scriptFiles, bool splitFiles)
	{
		// An empty sequence throws, because the combined mode needs a first script to take its
		// directory from.
		if (!scriptFiles.Any())
		{
			throw new ArgumentException("The sequence did not contain any elements.", nameof(scriptFiles));
		}

		VarlistGenerationResult result = new();

		// Make one varlist for float, one for string.
		if (!splitFiles)
		{
			// In combined mode both varlists go into the first script's directory, whichever
			// folders the other scripts are in.
			string? directory = Path.GetDirectoryName(scriptFiles.First().FullFilePath);

			if (directory == null)
			{
				throw new Exception("Could not find directory name of first script in the sequence.");
			}

			// Float.
			string floatVarlistPath = Path.Combine(directory, "full_varlist.txt");
			IEnumerable<string> floatVarnames = GetVariableNames(VariableType.Float, [.. scriptFiles]);

			// A file is written and recorded only when the type has at least one name, so the
			// config lists only files that exist.
			if (floatVarnames.Any())
			{
				await GenerateOneVarlist(floatVarlistPath, floatVarnames);
				result.GeneratedFloatVarlists.Add(floatVarlistPath);
			}

			// String.
			string stringVarlistPath = Path.Combine(directory, "full_stringvarlist.txt");
			IEnumerable<string> stringVarnames = GetVariableNames(VariableType.String, [.. scriptFiles]);

			if (stringVarnames.Any())
			{
				await GenerateOneVarlist(stringVarlistPath, stringVarnames);
				result.GeneratedStringVarlists.Add(stringVarlistPath);
			}

			return result;
		}

		// Make a varlist per script file.
		foreach (ScriptFile scriptFile in scriptFiles)
		{
			string? directory = Path.GetDirectoryName(scriptFile.FullFilePath);

			if (directory == null)
			{
				throw new Exception("Could not find directory name of script file.");
			}

			// Float.
			string floatVarlistPath = Path.Combine(directory, $"{Path.GetFileNameWithoutExtension(scriptFile.FileName)}_varlist.txt");
			IEnumerable<string> floatVarnames = GetVariableNames(VariableType.Float, scriptFile);

			if (floatVarnames.Any())
			{
				await GenerateOneVarlist(floatVarlistPath, floatVarnames);
				result.GeneratedFloatVarlists.Add(floatVarlistPath);
			}

			// String.
			string stringVarlistPath = Path.Combine(directory, $"{Path.GetFileNameWithoutExtension(scriptFile.FileName)}_stringvarlist.txt");
			IEnumerable<string> stringVarnames = GetVariableNames(VariableType.String, scriptFile);

			if (stringVarnames.Any())
			{
				await GenerateOneVarlist(stringVarlistPath, stringVarnames);
				result.GeneratedStringVarlists.Add(stringVarlistPath);
			}
		}

		return result;
	}

	/// <summary>
	/// Gets the variable names based on the specified <see cref="VariableType"/>.
	/// </summary>
	/// <param name="variableType">The <see cref="VariableType"/>.</param>
	/// <param name="scriptFiles">The script files to extract from.</param>
	/// <returns>A sequence of variable names.</returns>
	private static IEnumerable<string> GetVariableNames(VariableType variableType, params ScriptFile[] scriptFiles)
	{
		// Duplicate variables are skipped. The result is lazy, so it is enumerated once by Any and
		// again when the file is written.
		return scriptFiles.SelectMany(x => x.Where(y => y.Type == variableType && !y.IsDuplicate).Select(y => y.Name));
	}

	/// <summary>
	/// Generates one varlist text file.
	/// </summary>
	/// <param name="filePath">The file path to put the varlist text file in.</param>
	/// <param name="variables">The sequence of variable names.</param>
	/// <returns>A <see cref="Task"/>.</returns>
	private static async Task GenerateOneVarlist(string filePath, IEnumerable<string> variables)
	{
		// An existing file at this path is overwritten.
		StreamWriter writer = new(filePath);

		foreach (string variable in variables)
		{
			await writer.WriteLineAsync(variable);
		}

		// Explicit dispose so the file will actually be flushed.
		await writer.DisposeAsync();
	}

	/// <summary>
	/// Creates the configuration for the TransConfig.txt file.
	/// </summary>
	/// <param name="scriptFiles">A sequence of <see cref="ScriptFile"/> objects.</param>
	/// <param name="generationResult">The generation result.</param>
	/// <returns>A string that represents a configuration.</returns>
	public static string CreateConfiguration(IEnumerable<ScriptFile> scriptFiles, VarlistGenerationResult generationResult)
	{
		StringBuilder builder = new();

		// [script].
		builder.Append(CreateConfigurationSection("script", scriptFiles.Select(x => x.FullFilePath)));

		// [varnamelist].
		builder.Append(CreateConfigurationSection("varnamelist", generationResult.GeneratedFloatVarlists));

		// [stringvarnamelist].
		builder.Append(CreateConfigurationSection("stringvarnamelist", generationResult.GeneratedStringVarlists));

		return builder.ToString();
	}

	/// <summary>
	/// Creates a configuration section.
	/// </summary>
	/// <param name="sectionName">The configuration section name.</param>
	/// <param name="filePaths">The files to be included.</param>
	/// <returns>A string that represents the section.</returns>
	private static string CreateConfigurationSection(string sectionName, IEnumerable<string> filePaths)
	{
		// An empty list yields no section at all, not a header with a zero count.
		if (!filePaths.Any())
		{
			return string.Empty;
		}

		// Layout is a blank line, "[name]", the path count, then one path per line. E.g. two paths
		// give "\n[script]\n2\n" followed by two lines.
		StringBuilder sb = new($"\n[{sectionName}]\n{filePaths.Count()}\n");
		
		foreach (string filePath in filePaths)
		{
			// Paths are cut to start at the first "script\" in any case, e.g.
			// "C:\Bus\Script\main.osc" becomes "Script\main.osc". Without a match the full path is
			// kept.
			int index = filePath.IndexOf("script\\", StringComparison.CurrentCultureIgnoreCase);

			sb.AppendLine(filePath[(index == -1 ? 0 : index)..]);
		}

		return sb.ToString();
	}
}
