/*
 * Declares SyrobexInspectorExtensionPreference, a class with no members.
 */
using UnityEngine;
using Syrobex;

public class SyrobexInspectorExtensionPreference
{
}
