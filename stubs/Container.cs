// Stand-in for the EIF container library, which cannot be had here: a named set of values, each
// kept by its type and an optional name.
using System;
using System.Collections.Generic;

namespace torneTec.EIF.Container
{
    public class Container : IDisposable
    {
        private readonly string name, description;
        private readonly Dictionary<(Type, string), object> entries = new Dictionary<(Type, string), object>();

        public Container(string name, string description)
        {
            this.name = name;
            this.description = description;
        }

        /// <summary>
        /// The value of that type added without a name, or the default when there is none.
        /// </summary>
        public T Get<T>()
        {
            return Get<T>(null);
        }

        public T Get<T>(string name)
        {
            object value;
            return entries.TryGetValue((typeof(T), name), out value) ? (T)value : default(T);
        }

        public Container Add<T>(T value)
        {
            return Add(null, typeof(T), value);
        }

        public Container Add<T>(string name, T value)
        {
            return Add(name, typeof(T), value);
        }

        public Container Add(string name, Type type, object value)
        {
            entries[(type, name)] = value;
            return this;
        }

        public Container Clone()
        {
            var clone = new Container(name, description);
            foreach (KeyValuePair<(Type, string), object> entry in entries)
                clone.entries.Add(entry.Key, entry.Value);
            return clone;
        }

        public void Dispose()
        {
            entries.Clear();
        }
    }
}
