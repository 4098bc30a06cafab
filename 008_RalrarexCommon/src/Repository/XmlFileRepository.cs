/*
 * Keeps a list of T in memory and persists it as XML with XmlSerializer. Load and Save use the
 * Path property, ReadFile replaces the list on success, and any error is logged instead of thrown.
 * The indexer, enumeration and the OnNext cursor all work on that same list.
 */
using Ralrarex.Common.Interfaces.Acquisition;
using Ralrarex.Common.Logging;
using System.Collections.Generic;
using System.IO;
using System.Xml;
using System.Xml.Serialization;

namespace Ralrarex.Common.Repository
{
    public class XmlFileRepository<T> : IRepository<T>, IEnumerable<T>, IAcquisitorObservable<T>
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
        /// The caller gets the live list; after ReadFile replaces it, that reference no longer
        /// reflects the repository.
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
        /// The first equal item is removed and the entity appended, so it ends up last; an absent
        /// entity is just added.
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

        public IEnumerator<T> GetEnumerator()
        {
            // Count is checked each step, so changes during iteration don't throw.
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
        /// Cursor read by OnNext and reset to 0 by OnCompleted; once it reaches Count the next
        /// OnNext throws from the list indexer.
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

        public XmlFileRepository() { }

        public XmlFileRepository(string path)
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
                XmlSerializer deserializer = new XmlSerializer(typeof(List<T>));
                // Prohibit makes a file containing a DTD throw, which the catch logs; with a null
                // resolver no external resource is fetched while reading.
                var settings = new XmlReaderSettings { DtdProcessing = DtdProcessing.Prohibit, XmlResolver = null };
                using (TextReader reader = new StreamReader(path))
                using (XmlReader xmlReader = XmlReader.Create(reader, settings))
                {
                    _entities = deserializer.Deserialize(xmlReader) as List<T>;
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
                // Building the serializer throws if XmlSerializer can't handle T; that is logged
                // like a file error, before any file is created.
                XmlSerializer formatter = new XmlSerializer(typeof(List<T>));
                // Create overwrites an existing file, so every Save writes the current list.
                using (FileStream stream = new FileStream(path, FileMode.Create, FileAccess.Write))
                {
                    // Serialize and write the array
                    formatter.Serialize(stream, _entities);
                } //end using(...)
            }
            catch (System.Exception e)
            {
                Logger.Error(e, "XmlFileRepository.WriteFile(\"" + path + "\")");
            }
        }
    }
}
