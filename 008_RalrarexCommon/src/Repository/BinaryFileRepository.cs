/*
 * Keeps a list of T in memory and persists it as binary XML through DataContractSerializer. Load
 * and Save use the Path property, ReadFile swaps in a whole new list, and file errors are logged
 * rather than thrown. The indexer, enumeration and the OnNext cursor all read that one list, so a
 * load changes what each of them sees.
 */
using Ralrarex.Common.Interfaces.Acquisition;
using Ralrarex.Common.Logging;
using System.Collections.Generic;
using System.IO;
using System.Runtime.Serialization;
using System.Xml;

namespace Ralrarex.Common.Repository
{
    public class BinaryFileRepository<T> : IRepository<T>, IEnumerable<T>, IAcquisitorObservable<T>
    {
        private static readonly ILogger Logger = Logger<BinaryFileRepository<T>>.Create();

        public string Path { get; set; }

        public int Count => _entities.Count;

        public T this[int index]
        {
            get => _entities[index];
            set => _entities[index] = value;
        }

        public void Load()
        {
            ReadFile(Path);
        }

        public void Save()
        {
            WriteFile(Path);
        }

        /// <summary>
        /// Hands out the live list, so changes through it change the repository; once ReadFile
        /// swaps the list, an earlier reference no longer tracks it.
        /// </summary>
        public IList<T> GetAll()
        {
            return _entities;
        }

        public IList<T> FindById(int id)
        {
            return null;
        }

        public void Add(T entity)
        {
            _entities.Add(entity);
        }

        public void Delete(T entity)
        {
            _entities.Remove(entity);
        }

        /// <summary>
        /// Remove takes out the first equal item and Add appends, so the entity moves to the end;
        /// one not present is just added.
        /// </summary>
        public void Edit(T entity)
        {
            _entities.Remove(entity);
            _entities.Add(entity);
        }

        public void Clear()
        {
            _entities.Clear();
        }

        /// <summary>
        /// Goes by index and rereads Count each step, so changing the list mid-loop doesn't throw
        /// as List's own enumerator would, and added items are visited.
        /// </summary>
        public IEnumerator<T> GetEnumerator()
        {
            for (int i = 0; i < _entities.Count; ++i)
            {
                yield return this[i];
            }
        }

        System.Collections.IEnumerator System.Collections.IEnumerable.GetEnumerator()
        {
            return GetEnumerator();
        }


        /// <summary>
        /// Position for OnNext, moved one step per call and reset only by OnCompleted; reading past
        /// Count makes the list indexer throw.
        /// </summary>
        private int _index;
        public T OnNext()
        {
            return this[_index++];
        }

        public void OnCompleted()
        {
            _index = 0; //rewind
        }

        public void OnError(System.Exception error)
        {
            Logger.Error(error, "XMLFileRepository.OnError");
        }

        private List<T> _entities = new List<T>();

        public BinaryFileRepository() { }

        public BinaryFileRepository(string path)
        {
            Path = path;
        }

        public void ReadFile()
        {
            ReadFile(Path);
        }

        public void ReadFile(string path)
        {
            try
            {
                DataContractSerializer formatter = new DataContractSerializer(typeof(List<T>));
                // XmlDictionaryReaderQuotas.Max lifts the reader's size limits; the file must hold
                // the binary XML that WriteFile writes. Any failure leaves the old list in place.
                using (FileStream stream = new FileStream(path, FileMode.Open, FileAccess.Read))
                using (XmlDictionaryReader reader = XmlDictionaryReader.CreateBinaryReader(stream, XmlDictionaryReaderQuotas.Max))
                {
                    _entities = (List<T>)formatter.ReadObject(reader);
                }
            }
            catch (System.Exception e)
            {
                Logger.Error(e, "XmlFileRepository.ReadFile(\"" + path + "\")");
            }
        }

        public void WriteFile()
        {
            WriteFile(Path);
        }

        public void WriteFile(string path)
        {
            try
            {
                DataContractSerializer formatter = new DataContractSerializer(typeof(List<T>));
                // Create replaces any earlier file at the path.
                using (FileStream stream = new FileStream(path, FileMode.Create, FileAccess.Write))
                using (XmlDictionaryWriter writer = XmlDictionaryWriter.CreateBinaryWriter(stream))
                {
                    // Serialize and write the array
                    formatter.WriteObject(writer, _entities);
                } //end using(...)
            }
            catch (System.Exception e)
            {
                Logger.Error(e, "XmlFileRepository.WriteFile(\"" + path + "\")");
            }
        }
    }
}
