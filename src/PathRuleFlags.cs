/*
 * Bit flags of a path rule, combinable with bitwise OR.
 */
using System;

namespace selroRa.Core
{
    [Flags]
    public enum PathRuleFlags
    {
        NONE = 0,
        OPTIONAL = 1,
        OMITTED = 2,
        NESTED = 4,
        EXCLUSION = 8,
        TOP = 16
    }
}
