/*
 * Tests ScriptFile.CreateScript by writing script code to a temporary main.osc, parsing it for a
 * given object type, and checking the float and string variable names it collects.
 */
using OMSIVariableListGenerator.Model;

namespace OMSIVariableListGenerator.Tests;

public class ScriptFileTests : IDisposable
{
    /// <summary>
    /// xUnit creates one instance per test, so each test gets its own temporary folder.
    /// </summary>
    readonly string _directory = Directory.CreateTempSubdirectory().FullName;

    public void Dispose() => Directory.Delete(_directory, true);

    ScriptFile Create(string code, ObjectType objectType)
    {
        string path = Path.Combine(_directory, "main.osc");
        File.WriteAllText(path, code);
        return ScriptFile.CreateScript(path, objectType);
    }

    /// <summary>
    /// Names of the given type, in the order the script yields them.
    /// </summary>
    static string[] Names(ScriptFile script, VariableType type) =>
        [.. script.Where(x => x.Type == type).Select(x => x.Name)];

    [Fact]
    public void CreateScript_CollectsFloatAndStringVariablesOnce_SkippingComments()
    {
        // Expected: names lowercased, Door_Open and door_open kept once, the literal 1 ignored,
        // and the line starting with an apostrophe skipped.
        ScriptFile script = Create("""
            {init}
                (L.L.Door_Open) (S.L.door_open) 1 (S.L.Light)
                (L.$.Display) (S.$.Target)
            ' (L.L.commented) (L.$.commented)
            {end}
            """, ObjectType.RoadVehicle);

        Assert.Equal(["door_open", "light"], Names(script, VariableType.Float));
        Assert.Equal(["display", "target"], Names(script, VariableType.String));
    }

    [Fact]
    public void CreateScript_LeavesOutThePredefinedVariablesOfTheObjectType()
    {
        const string code = "(L.L.Velocity) (L.L.InUse) (L.L.own) (L.$.Ident) (L.$.own_text)";

        // Velocity and Ident are left out for a road vehicle and InUse for a scenery object, while
        // own and own_text stay in both.
        ScriptFile vehicle = Create(code, ObjectType.RoadVehicle);
        Assert.Equal(["inuse", "own"], Names(vehicle, VariableType.Float));
        Assert.Equal(["own_text"], Names(vehicle, VariableType.String));

        ScriptFile sceneryObject = Create(code, ObjectType.SceneryObject);
        Assert.Equal(["velocity", "own"], Names(sceneryObject, VariableType.Float));
        Assert.Equal(["ident", "own_text"], Names(sceneryObject, VariableType.String));
    }
}
