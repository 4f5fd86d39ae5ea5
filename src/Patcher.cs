/*
 * At startup, looks up the vanilla blueprint-overlap check and the furniture add-on's prefix on
 * it, removes that prefix, and installs KeepGLWallCompat as a prefix on the same method. Each
 * failed lookup logs and returns before anything is unpatched, so without the add-on the game is
 * left as it was. The constructor sets _glBuildingType, which the new prefix reads on every check;
 * while it is null the prefix always lets the original run.
 */
using System;
using HarmonyLib;
using RimWorld;
using Verse;

namespace GloomyReplaceStuffFix
{
    [StaticConstructorOnStartup]
    public static class Patcher
    {
        private const string GFPatchTypeName = "Gloomylynx.TantrumPatch";
        private const string GFPrefixMethodName = "CanPlaceBlueprintOverPrefix";
        private const string GLBuildingTypeName = "Gloomylynx.GL_Building";

        /// <summary>
        /// Null when the wall type name doesn't resolve, and the prefix then changes nothing.
        /// </summary>
        private static Type _glBuildingType;

        static Patcher()
        {
            try
            {
                var target = AccessTools.Method(typeof(GenConstruct), nameof(GenConstruct.CanPlaceBlueprintOver));
                if (target == null)
                {
                    Log.Error("[GloomyReplaceStuffFix] GenConstruct.CanPlaceBlueprintOver not found.");
                    return;
                }

                var gfPatchType = AccessTools.TypeByName(GFPatchTypeName);
                if (gfPatchType == null)
                {
                    Log.Message("[GloomyReplaceStuffFix] GloomyFurniture not loaded, skip.");
                    return;
                }

                var gfPrefix = AccessTools.Method(gfPatchType, GFPrefixMethodName);
                if (gfPrefix == null)
                {
                    Log.Warning("[GloomyReplaceStuffFix] Gloomylynx.TantrumPatch.CanPlaceBlueprintOverPrefix not found.");
                    return;
                }

                _glBuildingType = AccessTools.TypeByName(GLBuildingTypeName);

                var harmony = new Harmony("local.GloomyReplaceStuffFix");
                // Removes just that prefix method from the target, even though a different Harmony
                // id installed it; other patches on the method stay.
                harmony.Unpatch(target, gfPrefix);

                var prefix = AccessTools.Method(typeof(Patcher), nameof(KeepGLWallCompat));
                harmony.Patch(
                    original: target,
                    prefix: new HarmonyMethod(prefix),
                    postfix: null);

                Log.Message("[GloomyReplaceStuffFix] Applied.");
            }
            catch (Exception e)
            {
                Log.Error("[GloomyReplaceStuffFix] Failed: " + e);
            }
        }

        /// <summary>
        /// Returning false skips the original and uses __result; returning true leaves the decision
        /// to the original method.
        /// </summary>
        public static bool KeepGLWallCompat(ref bool __result, BuildableDef newDef, ThingDef oldDef)
        {
            if (_glBuildingType == null)
            {
                return true;
            }

            var newThingDef = newDef as ThingDef;
            if (newThingDef == null || newThingDef.building == null || !newThingDef.building.canPlaceOverWall)
            {
                return true;
            }

            // Maps a blueprint or frame def to the def it will build, so planning over unfinished
            // GL walls is caught too.
            var oldThingDef = GenConstruct.BuiltDefOf(oldDef) as ThingDef;
            if (oldThingDef == null)
            {
                return true;
            }

            // Exact type match: a subclass of the GL building type falls through to the original
            // check.
            if (oldThingDef.thingClass == _glBuildingType)
            {
                __result = true;
                return false;
            }

            return true;
        }
    }
}
