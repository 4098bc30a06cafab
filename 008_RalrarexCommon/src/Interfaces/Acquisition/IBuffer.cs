/*
 * Enumerable, queue-like collection of T with a settable capacity, offering Enqueue and Dequeue as
 * well as list-style indexed access, insertion and removal.
 */
using System.Collections.Generic;

namespace Ralrarex.Common.Interfaces.Acquisition
{
    public interface IBuffer<T> : IEnumerable<T>
    {
        int Count { get; }
        int Capacity { get; set; }

        T this[int index] { get; set; }
        void Enqueue(T item);
        T Dequeue();
        void Clear();
        int IndexOf(T item);
        void Insert(int index, T item);
        void RemoveAt(int index);
    }
}
