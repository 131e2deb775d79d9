/*
 * Reads an embedded resource of the executing assembly as text, returning an empty string when no
 * resource has that name.
 */
using System.Reflection;

namespace OMSIVariableListGenerator.Helpers;

public static class ResourceHelper
{
    public static string GetResourceTextFile(string filePath)
    {
        using Stream? stream = Assembly.GetExecutingAssembly().GetManifestResourceStream(filePath);
        if (stream == null) return string.Empty;
        using StreamReader reader = new(stream);
        return reader.ReadToEnd();
    }
}
