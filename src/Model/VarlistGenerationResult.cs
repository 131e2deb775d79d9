/*
 * Holds the float and string varlist strings from one generation.
 */
namespace OMSIVariableListGenerator.Model;

public class VarlistGenerationResult
{
    public List<string> GeneratedFloatVarlists { get; } = [];
    public List<string> GeneratedStringVarlists { get; } = [];
}
