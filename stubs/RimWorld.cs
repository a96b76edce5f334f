/*
 * A plain stand-in for the game (RimWorld), which can't be had here. It holds only what the mod's
 * code names, so that it compiles: the startup attribute, and one empty placeholder type in each of
 * UnityEngine and LudeonTK so that the using directives resolve. The game itself runs the static
 * constructors of classes marked [StaticConstructorOnStartup]; here example/ does that.
 */
using System;

namespace Verse
{
    /// <summary>
    /// Marks a class whose static constructor the game runs once at startup.
    /// </summary>
    [AttributeUsage(AttributeTargets.Class)]
    public class StaticConstructorOnStartup : Attribute
    {
    }
}

namespace UnityEngine
{
    /// <summary>
    /// Placeholder only, so that the namespace exists.
    /// </summary>
    public class Object
    {
    }
}

namespace LudeonTK
{
    /// <summary>
    /// Placeholder only, so that the namespace exists.
    /// </summary>
    public static class DebugTables
    {
    }
}
