/*
 * Holds a variable's name and type, plus a flag other code sets for duplicates.
 */
namespace OMSIVariableListGenerator.Model;

public class Variable
{
    public Variable(string name, VariableType type)
    {
        Name = name;
        Type = type;
    }

    public string Name { get; }
    public VariableType Type { get; }
    public bool IsDuplicate { get; set; }
}
