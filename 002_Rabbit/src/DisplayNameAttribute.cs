/*
 * Attribute for a field, property or class that stores its display string in text.
 */
using System;
using UnityEngine;

[AttributeUsage(AttributeTargets.Field | AttributeTargets.Property | AttributeTargets.Class)]
public class DisplayNameAttribute : PropertyAttribute
{
    public string text;

    public DisplayNameAttribute(string text)
    {
        this.text = text;
    }
}
