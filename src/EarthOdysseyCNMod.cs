/*
 * Translates Earth world presets into Chinese as Worldbuilder loads them. At startup the mod
 * applies every Harmony patch in the assembly, which attaches a postfix to the preset loader.
 * After each load, the postfix looks up the preset's English name in fixed tables and swaps in a
 * Chinese name and description. It then rewrites only those faction name and description overrides
 * whose keys the tables know.
 */
using System;
using System.Collections.Generic;
using System.Reflection;
using UnityEngine;
using Verse;
using HarmonyLib;
using LudeonTK;
using Worldbuilder;

namespace EarthOdysseyCN
{
    /// <summary>
    /// RimWorld runs this static constructor once at startup, so the patches are applied a single
    /// time.
    /// </summary>
    [StaticConstructorOnStartup]
    public static class EarthOdysseyCNMod
    {
        static EarthOdysseyCNMod()
        {
            var harmony = new Harmony("custom.terraearthodyssey.cnpack");
            // PatchAll finds every [HarmonyPatch] class in this assembly, so
            // Patch_PresetDescription needs no other registration.
            harmony.PatchAll();
        }
    }

    [HarmonyPatch]
    public static class Patch_PresetDescription
    {
        /// <summary>
        /// The attribute names no target, so Harmony calls this to get the LoadPresetFromFile
        /// overload that takes one string.
        /// </summary>
        static MethodBase TargetMethod()
        {
            return AccessTools.Method(typeof(WorldPresetManager), "LoadPresetFromFile", new Type[] { typeof(string) });
        }

        /// <summary>
        /// Keys must match the English preset name exactly, including case and brackets, or the
        /// name is left as it is.
        /// </summary>
        static readonly Dictionary<string, string> NameTranslations = new Dictionary<string, string>
        {
            { "Earth [Odyssey]", "地球 [奥德赛]" },
            { "Earth [No Factions] [Odyssey]", "地球 [无派系] [奥德赛]" },
            { "Earth [Vanilla Factions]", "地球 [原版派系]" }
        };

        static readonly Dictionary<string, string> DescTranslations = new Dictionary<string, string>
        {
            { "Earth [Odyssey]",
              "地球：人类的摇篮和最初的母星。正是在这里，人类第一次仰望星空，解开了太空旅行的奥秘，最终将足迹遍布已知宇宙的大部分区域。这颗郁郁葱葱、生机勃勃的多样化星球以其自然之美而闻名。尽管它的传承延续至今，但如今的地球人烟稀少，是其曾经作为人类文明中心的静谧遗迹。" },
            { "Earth [No Factions] [Odyssey]",
              "地球：人类的摇篮和最初的母星。正是在这里，人类第一次仰望星空，解开了太空旅行的奥秘，最终将足迹遍布已知宇宙的大部分区域。这颗郁郁葱葱、生机勃勃的多样化星球以其自然之美而闻名。尽管它的传承延续至今，但如今的地球人烟稀少，是其曾经作为人类文明中心的静谧遗迹。（无预设派系版本）" },
            { "Earth [Vanilla Factions]",
              "使用Worldbuilder的地球地形，但由RimWorld正常生成原版派系和定居点。" }
        };

        /// <summary>
        /// This table has six factions and the name table has fifteen, so a faction such as
        /// "gangea" gets a Chinese name but keeps its original description.
        /// </summary>
        static readonly Dictionary<string, string> FactionDescOverrides = new Dictionary<string, string>
        {
            { "european_feds",
              "幸存的欧洲国家联盟，致力于重建民主制度并维护科技基础设施。" },
            { "jiuzhou",
              "一个强大的东方国家，在适应边疆生活的同时保留着自身的传统、文化和中央集权体制，在古老智慧与变革世界中的生存之间寻求平衡。" },
            { "america",
              "横跨北美的部落联盟，以凶猛的领土防御著称，以对汉堡和枪械的热爱闻名。" },
            { "Pirate",
              "横跨地球海洋和主要河流的海盗联盟，以无情的效率袭击定居点和贸易路线而令人闻风丧胆。" },
            { "patagonia",
              "横跨南美大陆的联盟，守护着神圣的土地和遗物，在试图控制拥有众多不同文化的广袤地区的同时，执行严格的宗教和社会准则。" },
            { "moskoviya",
              "以旧俄罗斯腹地为中心的坚韧而好战的北方强权，在严酷的冬季中求生，重建中央集权，并努力向东西两个方向扩张。" }
        };

        static readonly Dictionary<string, string> FactionNameOverrides = new Dictionary<string, string>
        {
            { "european_feds", "欧洲联邦" },
            { "jiuzhou", "九州" },
            { "america", "自由美洲联盟" },
            { "Pirate", "地球海盗联盟" },
            { "patagonia", "巴塔哥尼亚-亚马逊联盟" },
            { "moskoviya", "莫斯科维亚" },
            { "gangea", "恒河联邦" },
            { "arabia", "大哈里发国" },
            { "toekiyo", "日本" },
            { "southafrica", "南非联邦" },
            { "yookay", "群岛联邦" },
            { "australis", "澳特拉利斯" },
            { "greatlake", "大湖邦联" },
            { "goldenempire", "黄金帝国" },
            { "peasantrepublic", "农民公社" }
        };

        /// <summary>
        /// Runs after the loader returns and edits the returned preset in place.
        /// </summary>
        static void Postfix(ref WorldPreset __result)
        {
            if (__result == null) return;
            string name = __result.name;
            // The name is checked for null first because Dictionary.TryGetValue throws on a null
            // key.
            if (name == null) return;

            // Translate name
            if (NameTranslations.TryGetValue(name, out string cnName))
                __result.name = cnName;

            // Translate preset description
            if (DescTranslations.TryGetValue(name, out string cnDesc))
                __result.description = cnDesc;

            // Translate faction description overrides
            if (__result.factionDescriptionOverrides != null)
            {
                // Keys are gathered first so entries are not changed while the collection is being
                // enumerated. Only keys already in the preset are overwritten and none are added.
                var keys = new List<string>();
                foreach (var kv in __result.factionDescriptionOverrides)
                {
                    if (FactionDescOverrides.ContainsKey(kv.Key))
                        keys.Add(kv.Key);
                }
                foreach (var key in keys)
                    __result.factionDescriptionOverrides[key] = FactionDescOverrides[key];
            }

            // Translate faction name overrides
            if (__result.factionNameOverrides != null)
            {
                // For example, a preset with "yookay" and "unknown" keys gets "群岛联邦" for yookay
                // and leaves unknown untouched.
                var keys = new List<string>();
                foreach (var kv in __result.factionNameOverrides)
                {
                    if (FactionNameOverrides.ContainsKey(kv.Key))
                        keys.Add(kv.Key);
                }
                foreach (var key in keys)
                    __result.factionNameOverrides[key] = FactionNameOverrides[key];
            }
        }
    }
}
