using System.Collections.Generic;

namespace Ralrarex.Common.Utils
{
    public static class LinkedListExtensions
    {
        /// <summary>
        /// The nodes of the list, first to last, so each item can be seen with its neighbours.
        /// </summary>
        public static List<LinkedListNode<T>> GetLinkedNodes<T>(this LinkedList<T> list)
        {
            var nodes = new List<LinkedListNode<T>>();
            for (var node = list.First; node != null; node = node.Next)
            {
                nodes.Add(node);
            }

            return nodes;
        }
    }
}
