// Stand-in for SQLite4Unity3d: the column attributes the game's records carry.
using System;

namespace SQLite4Unity3d
{
    [AttributeUsage(AttributeTargets.Property)] public class PrimaryKeyAttribute : Attribute { }
    [AttributeUsage(AttributeTargets.Property)] public class AutoIncrementAttribute : Attribute { }
}
