/*
 * Compiles one resource-rule entry into a case-insensitive regex plus flags and a weight, read
 * from either a plain boolean or a dictionary of settings; ResourceBuilder matches relative file
 * paths against these rules and picks among the matches by weight.
 */
using System.Text.RegularExpressions;

namespace selroRa.Core
{
    public class PathRule
    {
        private readonly PathRuleFlags flags;
        private readonly Regex pattern;

        public double Weight { get; private set; }

        public bool IsOptional => (flags & PathRuleFlags.OPTIONAL) != 0;

        public bool IsOmmited => (flags & PathRuleFlags.OMITTED) != 0;

        public bool IsNested => (flags & PathRuleFlags.NESTED) != 0;

        public bool IsExclusion => (flags & PathRuleFlags.EXCLUSION) != 0;

        public bool IsTop => (flags & PathRuleFlags.TOP) != 0;

        public PathRule(string pattern = "", PObject properties = null)
        {
            this.pattern = new Regex(pattern, RegexOptions.IgnoreCase);

            this.flags = PathRuleFlags.NONE;
            this.Weight = 0;

            // Without properties the rule carries no flags and weight 0.
            if (properties == null) return;

            // A bare boolean only matters when false, which marks matching paths as omitted.
            if (properties is PBoolean p) {
                if (!p.Value)
                    this.flags |= PathRuleFlags.OMITTED;
            } else if (properties is PDictionary dict) {
                foreach (var prop in dict)
                {
                    var val = prop.Value as PBoolean;

                    switch (prop.Key)
                    {
                        case "optional":
                            this.flags |= val ? PathRuleFlags.OPTIONAL : PathRuleFlags.NONE;
                            break;
                        case "omit":
                            this.flags |= val ? PathRuleFlags.OMITTED : PathRuleFlags.NONE;
                            break;
                        case "nested":
                            this.flags |= val ? PathRuleFlags.NESTED : PathRuleFlags.NONE;
                            break;
                        // Weight decides which matching rule wins in ResourceBuilder.FindRule;
                        // keys other than these four are ignored.
                        case "weight":
                            this.Weight = (prop.Value as PReal).Value;
                            break;
                    }
                }
            }
        }

        public bool Matches(string path)
        {
            // A non-empty match is required, so a pattern that only matches the empty string, such
            // as the default "", never counts as matching.
            return pattern.Match(path).Length > 0;
        }
    }
}
