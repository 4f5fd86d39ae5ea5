// Plays the game's start: loads the mods named on the command line, runs their startup classes,
// then plans a lamp and a bed over a GL wall and over its frame.
using System;
using System.Linq;
using System.Reflection;
using System.Runtime.CompilerServices;
using RimWorld;
using Verse;

foreach (var name in args)
{
    foreach (var type in Assembly.Load(name).GetTypes().Where(t => t.IsDefined(typeof(StaticConstructorOnStartupAttribute))))
    {
        RuntimeHelpers.RunClassConstructor(type.TypeHandle);
    }
}

var wall = new ThingDef { thingClass = Type.GetType("Gloomylynx.GL_Building, GloomyFurniture"), building = new BuildingProperties() };
var frame = new ThingDef { entityDefToBuild = wall };
var lamp = new ThingDef { building = new BuildingProperties { canPlaceOverWall = true } };
var bed = new ThingDef { building = new BuildingProperties() };
Console.WriteLine($"lamp over wall: {GenConstruct.CanPlaceBlueprintOver(lamp, wall)}");
Console.WriteLine($"lamp over frame: {GenConstruct.CanPlaceBlueprintOver(lamp, frame)}");
Console.WriteLine($"bed over wall: {GenConstruct.CanPlaceBlueprintOver(bed, wall)}");
Console.WriteLine($"bed over frame: {GenConstruct.CanPlaceBlueprintOver(bed, frame)}");
