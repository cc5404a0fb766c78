/*
 * Parses a dotted version of up to three integer parts and compares versions part by part. These
 * objects order the migration steps and are checked against an element's version tag.
 */
using System;
using System.Collections.Generic;
using System.Text;

namespace BrilaRa
{
    public class VersionString : IComparable<VersionString>, IComparer<VersionString>, IEquatable<VersionString>
    {
        public VersionString()
        {
        }

        public VersionString(string version)
        {
            Version = version;
        }

        public int Major { get; set; }
        public int? Minor { get; set; }
        public int? Build { get; set; }

        public string Version
        {
            get
            {
                StringBuilder builder = new StringBuilder();
                builder.AppendFormat("{0}", Major);
                if (Minor != null){
                    builder.AppendFormat(".{0}", Minor.Value);
                }
                if (Build != null){
                    builder.AppendFormat(".{0}", Build.Value);
                }
                return builder.ToString();
            }
            set
            {
                // A null value leaves the previous parts as they were.
                if(value == null)
                    return;
                var valueSplit = value.Split(new string[]{"."}, StringSplitOptions.None);
                Major = 0;
                Minor = null;
                Build = null;
                int tempNum;
                // Parsing stops at the first missing or non-numeric part and leaves the rest
                // unset. For example, "1.x.3" gives Major 1 with no Minor or Build, and "" or
                // "abc" gives Major 0.
                if (valueSplit.Length < 1 || !int.TryParse(valueSplit[0], out tempNum)) return;
                Major = tempNum;
                if (valueSplit.Length < 2 || !int.TryParse(valueSplit[1], out tempNum)) return;
                Minor = tempNum;
                if (valueSplit.Length < 3 || !int.TryParse(valueSplit[2], out tempNum)) return;
                Build = tempNum;
            }
        }

        public override string ToString()
        {
            return Version;
        }

        public int CompareTo(VersionString other)
        {
            int result = Major - other.Major;
            if (result == 0)
            {
                // A missing Minor or Build counts as 0, so "0.6" and "0.6.0" compare equal, while
                // "0.5.9" against "0.6" gives 5 - 6 = -1.
                result = Minor.GetValueOrDefault() - other.Minor.GetValueOrDefault();
            }
            if (result == 0)
            {
                result = Build.GetValueOrDefault() - other.Build.GetValueOrDefault();
            }
            return result;
        }

        public int Compare(VersionString x, VersionString y)
        {
            return x.CompareTo(y);
        }

        public bool Equals(VersionString other)
        {
            // Equality follows CompareTo, so it also matches versions that differ only in omitted
            // zero parts.
            return CompareTo(other) == 0;
        }
    }
}
