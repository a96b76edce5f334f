/*
 * A small working replacement of the Worldbuilder mod, which can't be had here. It holds only the
 * preset and the loader that the translation mod patches, and the loader really reads the file: XML
 * whose root holds the elements name, description, factionNameOverrides and
 * factionDescriptionOverrides. Inside each overrides element, a child element's name is the faction
 * key and its text the value, e.g. <factionNameOverrides><yookay>Isles</yookay></factionNameOverrides>.
 */
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Xml.Linq;

namespace Worldbuilder
{
    /// <summary>
    /// A world preset as its file gives it; a field whose element is missing stays null.
    /// </summary>
    public class WorldPreset
    {
        public string name;
        public string description;
        public Dictionary<string, string> factionNameOverrides;
        public Dictionary<string, string> factionDescriptionOverrides;
    }

    public static class WorldPresetManager
    {
        /// <summary>
        /// Reads the preset file at filePath, or gives null when there is no such file.
        /// </summary>
        public static WorldPreset LoadPresetFromFile(string filePath)
        {
            if (!File.Exists(filePath)) return null;
            XElement root = XDocument.Load(filePath).Root;
            return new WorldPreset
            {
                name = (string)root.Element("name"),
                description = (string)root.Element("description"),
                factionNameOverrides = ReadOverrides(root.Element("factionNameOverrides")),
                factionDescriptionOverrides = ReadOverrides(root.Element("factionDescriptionOverrides"))
            };
        }

        static Dictionary<string, string> ReadOverrides(XElement section)
        {
            return section?.Elements().ToDictionary(e => e.Name.LocalName, e => e.Value);
        }
    }
}
