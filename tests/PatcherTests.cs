using System;
using System.Diagnostics;
using System.IO;
using System.Runtime.CompilerServices;
using Gloomylynx;
using RimWorld;
using Verse;
using Xunit;

public class PatcherTests
{
    class Subclass : GL_Building { }

    static readonly ThingDef Wall = new ThingDef { thingClass = typeof(GL_Building), building = new BuildingProperties() };
    static readonly ThingDef Lamp = new ThingDef { building = new BuildingProperties { canPlaceOverWall = true } };

    static readonly StringWriter StartLog = new StringWriter();

    /// <summary>
    /// Runs the add-on's constructor before the Patcher's, once for the class, and catches their
    /// console output in StartLog for the "Applied." check.
    /// </summary>
    static PatcherTests()
    {
        var console = Console.Out;
        Console.SetOut(StartLog);
        RuntimeHelpers.RunClassConstructor(typeof(TantrumPatch).TypeHandle);
        RuntimeHelpers.RunClassConstructor(typeof(GloomyReplaceStuffFix.Patcher).TypeHandle);
        Console.SetOut(console);
    }

    [Fact]
    public void LampMayBePlannedOverGLWallAndItsFrame()
    {
        Assert.Contains("[GloomyReplaceStuffFix] Applied.", StartLog.ToString());
        Assert.True(GenConstruct.CanPlaceBlueprintOver(Lamp, Wall));
        // The frame's entityDefToBuild leads BuiltDefOf to the wall.
        Assert.True(GenConstruct.CanPlaceBlueprintOver(Lamp, new ThingDef { entityDefToBuild = Wall }));
    }

    [Fact]
    public void OtherCasesGetTheGameAnswer()
    {
        var bed = new ThingDef { building = new BuildingProperties() };
        Assert.False(GenConstruct.CanPlaceBlueprintOver(bed, Wall));
        // Expected to be false even though the add-on prefix, through IsAssignableFrom, would
        // accept this GL_Building subclass.
        Assert.False(GenConstruct.CanPlaceBlueprintOver(Lamp, new ThingDef { thingClass = typeof(Subclass), building = Wall.building }));
        Assert.False(GenConstruct.CanPlaceBlueprintOver(Lamp, new ThingDef { thingClass = typeof(object), building = Wall.building }));
    }

    [Fact]
    public void WithoutAddOnSkipsAndPatchesNothing()
    {
        // Names only GloomyReplaceStuffFix, so the example runs without the add-on's startup class
        // and its prefix.
        var run = Process.Start(new ProcessStartInfo("dotnet", $"\"{AppContext.BaseDirectory}example.dll\" GloomyReplaceStuffFix") { RedirectStandardOutput = true });
        var output = run.StandardOutput.ReadToEnd();
        run.WaitForExit();
        Assert.Contains("GloomyFurniture not loaded, skip.", output);
        Assert.Contains("lamp over wall: False", output);
    }
}
