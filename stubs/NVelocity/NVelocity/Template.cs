// Stand-in for the NVelocity template engine (not served by the package registry): merges what the shipped
// templates use: $name, $!name, $name.Property, #if($name)/#else/#end and #foreach($entry in $map) over a map's entries.
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.Text.RegularExpressions;
using NVelocity.Context;

namespace NVelocity
{
    public class Template
    {
        /// <summary>
        /// Only the forms in this pattern act as directives here, so #elseif, #set, method calls
        /// and braced references such as ${name} come out as literal text, while NVelocity
        /// interprets them.
        /// </summary>
        private static readonly Regex Token = new Regex(@"#foreach\(\$(?<var>\w+) in \$(?<map>\w+)\)|#if\(\$(?<cond>\w+)\)|#else|#end|\$(?<quiet>!?)(?<name>\w+)(\.(?<prop>\w+))?|[^#$]+|[#$]");

        private readonly List<Match> tokens = new List<Match>();

        internal Template(string text)
        {
            foreach (Match match in Token.Matches(text))
            {
                tokens.Add(match);
            }
        }

        public void Merge(IContext context, TextWriter writer)
        {
            // Any context other than VelocityContext makes this cast throw, whereas NVelocity
            // merges with any IContext.
            Render(0, true, new Dictionary<string, object>(((VelocityContext)context).Values), writer);
        }

        // writes the tokens from index on (when emit) up to the #else or #end that closes them; returns that token's index
        private int Render(int index, bool emit, Dictionary<string, object> values, TextWriter writer)
        {
            for (; index < tokens.Count && tokens[index].Value != "#else" && tokens[index].Value != "#end"; index++)
            {
                Match token = tokens[index];
                if (token.Groups["cond"].Success)
                {
                    object value = Lookup(values, token.Groups["cond"].Value, null);
                    bool holds = value != null && !false.Equals(value) && !"".Equals(value);
                    index = Render(index + 1, emit && holds, values, writer);
                    if (index < tokens.Count && tokens[index].Value == "#else")
                    {
                        index = Render(index + 1, emit && !holds, values, writer);
                    }
                }
                else if (token.Groups["var"].Success)
                {
                    object map = Lookup(values, token.Groups["map"].Value, null);
                    IEnumerable entries = map is VelocityContext ? ((VelocityContext)map).Values : map as IEnumerable;
                    int end = Render(index + 1, false, values, writer);
                    foreach (object entry in emit && entries != null ? entries : new object[0])
                    {
                        values[token.Groups["var"].Value] = entry;
                        Render(index + 1, true, values, writer);
                    }
                    index = end;
                }
                else if (emit && token.Groups["name"].Success)
                {
                    object value = Lookup(values, token.Groups["name"].Value, token.Groups["prop"].Success ? token.Groups["prop"].Value : null);
                    writer.Write(value ?? (token.Groups["quiet"].Value == "!" ? "" : token.Value));
                }
                else if (emit)
                {
                    writer.Write(token.Value);
                }
            }
            return index;
        }

        private static object Lookup(Dictionary<string, object> values, string name, string property)
        {
            object value;
            values.TryGetValue(name, out value);
            if (value != null && property != null)
            {
                value = value.GetType().GetProperty(property)?.GetValue(value);
            }
            return value;
        }
    }
}
