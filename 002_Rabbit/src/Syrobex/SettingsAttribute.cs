/*
 * Class-only attribute that holds a name, description and order for a settings type; description
 * defaults to empty and order to 0.
 */
using System;
using UnityEngine;

namespace Syrobex
{
    [AttributeUsage(AttributeTargets.Class)]
    public class SettingsAttribute : Attribute
    {
        public int order = 0;
        public string name = string.Empty;
        public string description = string.Empty;

        public SettingsAttribute(string name, string description = "", int order = 0)
        {
            this.name = name;
            this.description = description;
            this.order = order;
        }
    }
}
