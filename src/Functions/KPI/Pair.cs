/*
 * Generic mutable holder for two values of possibly different types.
 */
using EA;

namespace BrilaRa.Functions.KPI
{
    class Pair<T1, T2>
    {
        public T1 Item1 { get; set; }
        public T2 Item2 { get; set; }
    }
}
