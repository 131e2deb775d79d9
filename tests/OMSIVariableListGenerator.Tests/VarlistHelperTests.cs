/*
 * Tests VarlistHelper on three tasks: writing float and string variable lists beside each script
 * or as one combined pair, rejecting an empty script list, and building the configuration text
 * that lists scripts and generated varlists.
 */
using OMSIVariableListGenerator.Helpers;
using OMSIVariableListGenerator.Model;

namespace OMSIVariableListGenerator.Tests;

public class VarlistHelperTests : IDisposable
{
    readonly string _directory = Directory.CreateTempSubdirectory().FullName;

    public void Dispose() => Directory.Delete(_directory, true);

    /// <summary>
    /// door.osc sits in the temporary folder and engine.osc in an engine subfolder; both declare
    /// shared, and the second copy is flagged IsDuplicate.
    /// </summary>
    ScriptFile[] CreateScripts()
    {
        string door = Path.Combine(_directory, "door.osc");
        File.WriteAllText(door, "(L.L.door) (L.L.shared) (L.$.door_text)");
        string engine = Path.Combine(Directory.CreateDirectory(Path.Combine(_directory, "engine")).FullName, "engine.osc");
        File.WriteAllText(engine, "(L.L.rpm) (L.L.shared)");

        ScriptFile[] scripts = [ScriptFile.CreateScript(door, ObjectType.RoadVehicle), ScriptFile.CreateScript(engine, ObjectType.RoadVehicle)];
        scripts[1].Single(x => x.Name == "shared").IsDuplicate = true;
        return scripts;
    }

    string[] Read(params string[] path) => File.ReadAllLines(Path.Combine([_directory, .. path]));

    [Fact]
    public async Task GenerateVarlist_Split_WritesAVarlistPairBesideEachScript()
    {
        // In split mode, engine's list lacks shared because that copy is a duplicate, and engine
        // gets no string file because it has no string variables, so only one string path is
        // reported.
        VarlistGenerationResult result = await VarlistHelper.GenerateVarlist(CreateScripts(), true);

        Assert.Equal(["door", "shared"], Read("door_varlist.txt"));
        Assert.Equal(["door_text"], Read("door_stringvarlist.txt"));
        Assert.Equal(["rpm"], Read("engine", "engine_varlist.txt"));
        Assert.False(File.Exists(Path.Combine(_directory, "engine", "engine_stringvarlist.txt")));
        Assert.Equal(2, result.GeneratedFloatVarlists.Count);
        Assert.Equal([Path.Combine(_directory, "door_stringvarlist.txt")], result.GeneratedStringVarlists);
    }

    [Fact]
    public async Task GenerateVarlist_Single_WritesOneFullPairInTheFirstScriptsFolder()
    {
        // Combined mode writes full_ files in the first script's folder, with door's variables
        // before engine's and without the duplicate shared.
        VarlistGenerationResult result = await VarlistHelper.GenerateVarlist(CreateScripts(), false);

        Assert.Equal(["door", "shared", "rpm"], Read("full_varlist.txt"));
        Assert.Equal(["door_text"], Read("full_stringvarlist.txt"));
        Assert.Equal([Path.Combine(_directory, "full_varlist.txt")], result.GeneratedFloatVarlists);
    }

    [Fact]
    public async Task GenerateVarlist_WithoutScripts_Throws()
    {
        await Assert.ThrowsAsync<ArgumentException>(() => VarlistHelper.GenerateVarlist([], true));
    }

    [Fact]
    public void CreateConfiguration_ListsEachSectionFromTheScriptFolder()
    {
        // No files are created here; the configuration is built only from these paths.
        ScriptFile[] scripts =
        [
            new(@"C:\OMSI 2\Vehicles\Bus\Script\main.osc", []),
            new(@"C:\OMSI 2\Vehicles\Bus\script\door\door.osc", [])
        ];
        VarlistGenerationResult result = new();
        result.GeneratedFloatVarlists.Add(@"C:\OMSI 2\Vehicles\Bus\Script\full_varlist.txt");

        string configuration = VarlistHelper.CreateConfiguration(scripts, result);

        // Expected text: a blank first line, then each section with its count and its paths
        // relative to the Bus folder, each keeping its own casing, and no string list section
        // because none was generated.
        Assert.Equal("""

            [script]
            2
            Script\main.osc
            script\door\door.osc

            [varnamelist]
            1
            Script\full_varlist.txt

            """, configuration.ReplaceLineEndings("\n"));
    }
}
