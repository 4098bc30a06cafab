using System;
using System.Collections.Generic;
using System.Linq;

namespace Ralrarex.Common.Utils
{
    /// <summary>
    /// Takes two objects as equal when the selected members are equal.
    /// </summary>
    public class SelectiveMemberEqualityComparer<T> : IEqualityComparer<T>
    {
        private readonly Func<T, object>[] _members;

        public SelectiveMemberEqualityComparer(params Func<T, object>[] members)
        {
            _members = members;
        }

        public bool Equals(T x, T y)
        {
            if (x == null || y == null)
            {
                return x == null && y == null;
            }

            return _members.All(member => Equals(member(x), member(y)));
        }

        public int GetHashCode(T obj)
        {
            return _members.Aggregate(17, (hash, member) => hash * 31 + (member(obj)?.GetHashCode() ?? 0));
        }
    }
}
