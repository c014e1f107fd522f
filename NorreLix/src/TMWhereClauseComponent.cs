/*
 * Mutable value type of public fields: an identifier, two strings, three integers, a flag and a
 * parent identifier.
 */
using System;

namespace NorreLix
{
    public struct TMWhereClauseComponent
    {
        public int ComponentID;
        public string Type;
        public string Text;
        public int From;
        public int To;
        public int Length;
        public bool Complex;
        public int ParentID;
    }
}
