/*
 * Defines an attribute whose constructor accepts one string and stores nothing.
 */
using System;

namespace App
{
    public class AssemblyInfoAttribute : Attribute
    {
        public AssemblyInfoAttribute(string str)
        {
        }
    }
}
