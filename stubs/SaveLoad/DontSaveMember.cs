// Stand-in for the save asset's attribute: a field marked with it is left out of the save files.
using System;

[AttributeUsage(AttributeTargets.Field | AttributeTargets.Property)]
public class DontSaveMember : Attribute
{
}
