using System;

/// <summary>
/// Attribute type for decorating a MonoBehaviour's ID.
/// Use this to tell a prefab loader what ID to use instead of the default behaviour's type
/// </summary>
[AttributeUsage(AttributeTargets.Class, Inherited = true, AllowMultiple = false)]
public class PrefabAttribute : Attribute
{
    /// <summary>
    /// The name of the prefab in the resources folder
    /// </summary>
    public readonly string Name;

    /// <summary>
    /// True or False do we want to keep it loaded in scene Change
    /// </summary>
    public readonly bool Persistent;

    /// <summary>
    /// The attribute is inherited and allowed once per class. A subclass without its own attribute
    /// therefore reuses the base class's Name and Persistent.
    /// </summary>
    public PrefabAttribute(string name, bool persistent)
    {
        Name = name;
        Persistent = persistent;
    }

    /// <summary>
    /// The name-only form is equivalent to passing persistent as false.
    /// </summary>
    public PrefabAttribute(string name)
    {
        Name = name;
        Persistent = false;
    }
}
