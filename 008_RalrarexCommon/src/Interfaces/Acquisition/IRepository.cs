/*
 * Enumerable store of T with a settable Path, Load and Save, indexed access, add, edit and delete
 * by entity, and the pull-style IAcquisitorObservable members; FindById returns a list, so one id
 * may match several entries.
 */
using System.Collections;
using System.Collections.Generic;


namespace Ralrarex.Common.Interfaces.Acquisition
{
    public interface IRepository<T> : IEnumerable<T>, IAcquisitorObservable<T>
    {

        string Path { get; set; }

        int Count { get; }

        T this[int index] { get; set; }
        void Load();
        void Save();
        IList<T> GetAll();
        IList<T> FindById(int id);
        void Add(T entity);
        void Delete(T entity);
        void Edit(T entity);
        void Clear();
    }
}
