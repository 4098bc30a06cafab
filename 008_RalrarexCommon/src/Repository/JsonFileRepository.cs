/*
 * Keeps a list of T in memory and persists it as JSON with Newtonsoft.Json. Load and Save use the
 * Path property, a successful ReadFile replaces the list, and file errors are only logged.
 * Indexer, enumeration and the OnNext cursor share that list.
 */
using Ralrarex.Common.Interfaces.Acquisition;
using Ralrarex.Common.Logging;
using Newtonsoft.Json;
using System.Collections.Generic;
using System.IO;

namespace Ralrarex.Common.Repository
{
    public class JsonFileRepository<T> : IRepository<T>, IEnumerable<T>, IAcquisitorObservable<T>
    {
        private static readonly ILogger Logger = Logger<JsonFileRepository<T>>.Create();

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
        /// Returns the list itself, not a copy; after a ReadFile the repository holds a new list
        /// and this reference goes stale.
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
        /// Removing then appending moves the entity to the last position; an entity not in the list
        /// is simply appended.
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
        /// Index-based, with Count reread per step, so edits during a loop don't throw and appended
        /// items are still visited.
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
        /// OnNext cursor: each call returns the item at it and moves on; OnCompleted sets it back
        /// to 0. Past Count the indexer throws.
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
            Logger.Error(error, "JsonFileRepository.OnError");
        }

        private List<T> _entities = new List<T>();

        public JsonFileRepository() { }

        public JsonFileRepository(string path)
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
                var serializer = new JsonSerializer();
                using (FileStream stream = new FileStream(path, FileMode.Open, FileAccess.Read))
                using (StreamReader sr = new StreamReader(stream))
                using (JsonReader reader = new JsonTextReader(sr))
                {
                    // The file is parsed into an untyped token, turned back into text and parsed
                    // again as List<T>. An empty file gives null here, so ToString throws, the
                    // catch logs it and the list stays as it was.
                    var jsonString = serializer.Deserialize(reader).ToString();
                    _entities = JsonConvert.DeserializeObject<List<T>>(jsonString);
                }
            }
            catch (System.Exception e)
            {
                Logger.Error(e, "JsonFileRepository.ReadFile(\"" + path + "\")");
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
                var serializer = new JsonSerializer();
                // Create overwrites an existing file; other failures are logged.
                using (FileStream stream = new FileStream(path, FileMode.Create, FileAccess.Write))
                using (StreamWriter sw = new StreamWriter(stream))
                using (JsonWriter writer = new JsonTextWriter(sw))
                {
                    // Items are written as one JSON array, the shape ReadFile expects back.
                    serializer.Serialize(writer, _entities);
                }
            }
            catch (System.Exception e)
            {
                Logger.Error(e, "JsonFileRepository.WriteFile(\"" + path + "\")");
            }
        }
    }
}
