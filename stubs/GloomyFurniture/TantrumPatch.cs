// Stand-in for the furniture add-on: its wall class and its broad prefix on the overlap check.
using HarmonyLib;
using RimWorld;
using Verse;

namespace Gloomylynx
{
    public class GL_Building
    {
    }

    [StaticConstructorOnStartup]
    public static class TantrumPatch
    {
        static TantrumPatch()
        {
            new Harmony("stub.GloomyFurniture").Patch(
                AccessTools.Method(typeof(GenConstruct), nameof(GenConstruct.CanPlaceBlueprintOver)),
                prefix: new HarmonyMethod(typeof(TantrumPatch), nameof(CanPlaceBlueprintOverPrefix)));
        }

        public static bool CanPlaceBlueprintOverPrefix(ref bool __result, ThingDef oldDef)
        {
            var built = GenConstruct.BuiltDefOf(oldDef) as ThingDef;
            if (built?.thingClass != null && typeof(GL_Building).IsAssignableFrom(built.thingClass))
            {
                __result = true;
                return false;
            }
            return true;
        }
    }
}
