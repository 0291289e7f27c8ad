// Stand-in for the shadow asset's dictionary: a dictionary made with a key comparer.
using System.Collections.Generic;

namespace IxdaRen.SwiftShadows.Internal
{
    public class ExposedDictionary<TKey, TValue> : Dictionary<TKey, TValue>
    {
        public ExposedDictionary(IEqualityComparer<TKey> comparer) : base(comparer) { }
    }
}
