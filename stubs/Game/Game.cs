// Stand-in for the game (Verse, RimWorld): only what the mod and the add-on stand-in call.
using System;
using System.Runtime.CompilerServices;
using Verse;

namespace Verse
{
    [AttributeUsage(AttributeTargets.Class)]
    public class StaticConstructorOnStartupAttribute : Attribute
    {
    }

    public static class Log
    {
        public static void Message(string text) => Console.WriteLine(text);
        public static void Warning(string text) => Console.WriteLine(text);
        public static void Error(string text) => Console.WriteLine(text);
    }

    public class BuildableDef
    {
    }

    public class ThingDef : BuildableDef
    {
        public Type thingClass;
        public RimWorld.BuildingProperties building;
        public BuildableDef entityDefToBuild;
    }
}

namespace RimWorld
{
    public class BuildingProperties
    {
        public bool canPlaceOverWall;
    }

    public static class GenConstruct
    {
        // Plain rule: nothing may be planned over a def whose built def is a building.
        [MethodImpl(MethodImplOptions.NoInlining)]
        public static bool CanPlaceBlueprintOver(BuildableDef newDef, ThingDef oldDef)
        {
            return !(BuiltDefOf(oldDef) is ThingDef built && built.building != null);
        }

        public static BuildableDef BuiltDefOf(ThingDef def)
        {
            return def.entityDefToBuild ?? def;
        }
    }
}
