/*
 * Checks the translation patch end to end: each test writes a small preset XML to a temporary
 * file, loads it through the Worldbuilder loader patched by the mod's startup, and compares the
 * result with the expected Chinese text. The runtime runs a static constructor at most once, so
 * the patch is applied only once however many tests run.
 */
using System.Collections.Generic;
using System.IO;
using System.Runtime.CompilerServices;
using HarmonyLib;
using Worldbuilder;
using Xunit;

namespace EarthOdysseyCN.Tests
{
    /// <summary>
    /// Goes through the mod as the game joins it: its startup runs, then presets are loaded from
    /// files through the patched loader.
    /// </summary>
    public class PresetTranslationTests
    {
        public PresetTranslationTests()
        {
            RuntimeHelpers.RunClassConstructor(typeof(EarthOdysseyCNMod).TypeHandle);
        }

        static WorldPreset Load(string body)
        {
            string path = Path.GetTempFileName();
            // The body is wrapped in a WorldPreset root element because the loader reads each
            // field from the root's child elements.
            File.WriteAllText(path, $"<WorldPreset>{body}</WorldPreset>");
            try
            {
                return WorldPresetManager.LoadPresetFromFile(path);
            }
            finally
            {
                // The finally block deletes the temporary file even when loading throws.
                File.Delete(path);
            }
        }

        [Fact]
        public void StartupPatchesTheLoaderUnderTheModsId()
        {
            var info = Harmony.GetPatchInfo(AccessTools.Method(typeof(WorldPresetManager), "LoadPresetFromFile"));
            // Assert.Single also fails if any other postfix sits on the loader, so this checks
            // that the mod patches it exactly once.
            Patch postfix = Assert.Single(info.Postfixes);
            Assert.Equal("custom.terraearthodyssey.cnpack", postfix.owner);
            Assert.Equal(typeof(Patch_PresetDescription), postfix.PatchMethod.DeclaringType);
        }

        [Fact]
        public void KnownPresetIsTranslatedAndOtherPresetsStay()
        {
            WorldPreset known = Load("<name>Earth [No Factions] [Odyssey]</name><description>Earth.</description>");
            Assert.Equal("地球 [无派系] [奥德赛]", known.name);
            Assert.EndsWith("（无预设派系版本）", known.description);

            WorldPreset other = Load("<name>Mars</name><description>Red.</description>");
            Assert.Equal("Mars", other.name);
            Assert.Equal("Red.", other.description);
        }

        [Fact]
        public void OnlyFactionKeysTheTablesKnowAreRewritten()
        {
            WorldPreset preset = Load("<name>Mars</name>"
                + "<factionNameOverrides><yookay>Isles</yookay><unknown>Elsewhere</unknown></factionNameOverrides>"
                + "<factionDescriptionOverrides><jiuzhou>East.</jiuzhou><gangea>Rivers.</gangea></factionDescriptionOverrides>");

            // The whole dictionary is compared: yookay is translated while unknown keeps its text,
            // so keys outside the tables pass through unchanged.
            Assert.Equal(new Dictionary<string, string> { { "yookay", "群岛联邦" }, { "unknown", "Elsewhere" } },
                preset.factionNameOverrides);
            Assert.StartsWith("一个强大的东方国家", preset.factionDescriptionOverrides["jiuzhou"]);
            Assert.Equal("Rivers.", preset.factionDescriptionOverrides["gangea"]);
            // A count of 2 shows that no keys are added for factions the preset lacks.
            Assert.Equal(2, preset.factionDescriptionOverrides.Count);
        }

        [Fact]
        public void PostfixPassesOverMissingPresetNameAndOverrides()
        {
            // A missing file makes the loader return null, and the postfix must let that through
            // without failing.
            Assert.Null(WorldPresetManager.LoadPresetFromFile(Path.Combine(Path.GetTempPath(), "no-such-preset.xml")));

            WorldPreset nameless = Load("<factionNameOverrides><yookay>Isles</yookay></factionNameOverrides>");
            Assert.Null(nameless.name);
            Assert.Equal("Isles", nameless.factionNameOverrides["yookay"]);

            // With a name but no override sections, both dictionaries stay null while the name is
            // still translated.
            WorldPreset bare = Load("<name>Earth [Vanilla Factions]</name>");
            Assert.Equal("地球 [原版派系]", bare.name);
            Assert.Null(bare.factionNameOverrides);
            Assert.Null(bare.factionDescriptionOverrides);
        }
    }
}
