/*
 * Builds a script's variable list by reading the file, dropping comment lines, and scanning the
 * joined text with two regexes for float and string variable references. Each match is reduced to
 * a lowercase name, deduplicated within its type and filtered against an embedded list of
 * predefined names chosen by object type. The float and string results are then concatenated into
 * a ScriptFile, which is itself the list of variables.
 */
using System.Text.RegularExpressions;
using OMSIVariableListGenerator.Helpers;

namespace OMSIVariableListGenerator.Model;

public partial class ScriptFile : List<Variable>
{
    public ScriptFile(string fullFilePath, IEnumerable<Variable> variables)
        : base(variables)
    {
        FileName = Path.GetFileName(fullFilePath);
        FullFilePath = fullFilePath;
    }

    public string FileName { get; }
    public string FullFilePath { get; }

    public static ScriptFile CreateScript(string fullFilePath, ObjectType objectType)
    {
        string[] rawLines = File.ReadAllLines(fullFilePath);

        string code = string.Empty;

        // Only lines whose very first character is an apostrophe count as comments; each kept line
        // is followed by a space so tokens from adjacent lines don't run together.
        foreach (string rawLine in rawLines)

            // Skip all comment lines. They should not be used for automatically extracting variables.
            // For the standard scripts, it should barely if ever matter since every used var will
            // usually be defined in uncommented code.
            if (!rawLine.StartsWith('\''))
                code += rawLine + " ";

        // Resources are split on CRLF; a missing resource yields a single empty entry, which never
        // equals a found name because the regexes require at least one character.
        string[] floatPredefinedVariableNames =
            objectType == ObjectType.RoadVehicle
                ? ResourceHelper.GetResourceTextFile("OMSIVariableListGenerator.Resources.varlist_roadvehicle.txt")
                    .Split("\r\n")
                : ResourceHelper.GetResourceTextFile("OMSIVariableListGenerator.Resources.varlist_scenobj.txt")
                    .Split("\r\n");

        // Scenery Objects apparently don't have references to predefined string variables
        string[] stringPredefinedVariableNames =
            objectType == ObjectType.RoadVehicle
                ? ResourceHelper.GetResourceTextFile("OMSIVariableListGenerator.Resources.stringvarlist_roadvehicle.txt")
                    .Split("\r\n")
                : [];

        List<Variable> floatVariables =
            ProcessMatches(FloatVariableRegex().Matches(code), VariableType.Float, floatPredefinedVariableNames);
        List<Variable> stringVariables =
            ProcessMatches(StringVariableRegex().Matches(code), VariableType.String, stringPredefinedVariableNames);

        return new ScriptFile(fullFilePath, [.. floatVariables, .. stringVariables]);
    }

    static List<Variable> ProcessMatches(MatchCollection matchCollection, VariableType type,
        string[] predefinedVariableNames)
    {
        List<Variable> foundVariables = [];
        foreach (Match match in matchCollection)
        {
            string var = match.Value;
            // Strips the five-character prefix such as "(L.L." and the closing parenthesis:
            // "(L.L.Door)" has length 10, so Substring(5, 4) gives "door".
            string variableName = var.Substring(5, var.Length - 1 - 5).ToLower();

            // Skip variables that have already been found
            if (foundVariables.Where(x => x.Name == variableName).Any())
                continue;

            // Skip predefined variables
            if (predefinedVariableNames.Contains(variableName))
                continue;

            foundVariables.Add(new(variableName, type));
        }

        return foundVariables;
    }

    [GeneratedRegex(@"\((L\.L\.[^\)]+)\)|\((S\.L\.[^\)]+)\)")]
    private static partial Regex FloatVariableRegex();

    [GeneratedRegex(@"\((L\.\$\.[^\)]+)\)|\((S\.\$\.[^\)]+)\)")]
    private static partial Regex StringVariableRegex();
}
