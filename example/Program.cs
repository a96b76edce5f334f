/*
 * The start here: does the game's part at startup and Worldbuilder's part when a preset is chosen,
 * then prints what the loader gave back. Usage: example PRESET.xml...
 */
using System;
using System.Collections.Generic;
using System.Runtime.CompilerServices;
using EarthOdysseyCN;
using Verse;
using Worldbuilder;

// As the game does once at startup: run the static constructor of each marked class of the mod.
foreach (Type type in typeof(EarthOdysseyCNMod).Assembly.GetTypes())
{
    if (type.IsDefined(typeof(StaticConstructorOnStartup), false))
        RuntimeHelpers.RunClassConstructor(type.TypeHandle);
}

// As Worldbuilder does when a preset is chosen: load it through the patched loader.
foreach (string path in args)
{
    WorldPreset preset = WorldPresetManager.LoadPresetFromFile(path);
    if (preset == null)
    {
        Console.WriteLine($"No preset loaded from {path}");
        continue;
    }
    Console.WriteLine($"Name: {preset.name}");
    Console.WriteLine($"Description: {preset.description}");
    Print("Faction name overrides", preset.factionNameOverrides);
    Print("Faction description overrides", preset.factionDescriptionOverrides);
}

static void Print(string heading, Dictionary<string, string> overrides)
{
    Console.WriteLine($"{heading}:");
    foreach (var kv in overrides ?? new Dictionary<string, string>())
        Console.WriteLine($"  {kv.Key}: {kv.Value}");
}
