// Stand-in for the host data framework's data aspect, which cannot be had here. It does the
// host's part: it loads a module's assembly by its [Generator] and [RelationAccessor] attributes
// and their provider methods, and serves the shared data layer for every id that no loaded
// module provides: record generators, stored relations, the torneTec_EIF_Nameable and
// torneTec_EIF_Segmentable relations, and data accessors that read a record's values.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using TorneTec.Hbc.Data.Helpers.Generator;
using TorneTec.Hbc.Data.Management;
using torneTec.Common.Foundation.BasicDataStructureInterfaces;
using torneTec.EIF.Datamanager.Function;

namespace TorneTec.Hbc.Data
{
    public class DataAspect : IAccessorAccess
    {
        /// <summary>
        /// Value names of the shared data layer's records, in the order the generators get them.
        /// </summary>
        private static readonly Dictionary<string, string[]> RecordNames = new Dictionary<string, string[]>
        {
            { "torneTec_EIF_Opcode_Format", new[] { "Name", "Mask", "Size", "ActionPrepare", "ActionGenerate" } },
            { "torneTec_EIF_Opcode_Info", new[] { "Name", "Code", "Flags", "FormatName", "ActionPrepare", "ActionExecute", "ActionPost", null, null,
                                                  "ActionSkip", "ActionGenerate", "ActionValidate", "Format", "SequenceName", "SequenceArguments", "Parameter" } },
            { "torneTec_EIF_Opcode_Parameter", new[] { "Name", "Type" } },
            { "torneTec_EIF_Opcode_Action", new[] { "Action" } },
            { "torneTec_EIF_Opcode_Sequence_Info", new[] { "Name", "Parameter", "ActionGenerate", "ActionValidate" } },
            { "torneTec_EIF_Opcode_SubSequence_Info", new[] { "Action" } },
            { "torneTec_EIF_Opcode_SubSequence_Element_Info", new[] { "Name", "Type", "Arguments" } },
            { "torneTec_EIF_Opcode", new[] { "Address", "Content", "Offset", "BreakPoints" } }
        };

        private readonly Dictionary<string, Func<IList, object>> generatorProviders = new Dictionary<string, Func<IList, object>>();
        private readonly Dictionary<string, Func<IList, object>> relationProviders = new Dictionary<string, Func<IList, object>>();
        private readonly Dictionary<string, Relation> relations = new Dictionary<string, Relation>();
        private readonly IInitializationInfo initInfo;

        public DataAspect()
        {
            Access = new Access(this);
            initInfo = new InitializationInfo { Access = Access, BaseAccess = Access };
        }

        public Access Access { get; private set; }

        /// <summary>
        /// Registers the generator and relation accessor ids that the classes of the module declare.
        /// </summary>
        public void Load(Assembly module)
        {
            foreach (Type type in module.GetTypes())
            {
                Register<GeneratorAttribute, GeneratorProviderAttribute>(type, generatorProviders);
                Register<RelationAccessorAttribute, RelationAccessorProviderAttribute>(type, relationProviders);
            }
        }

        /// <summary>
        /// An id is provided by the class's static provider method of that id, else by the class's
        /// IInitializationInfo constructor, else not at all.
        /// </summary>
        private void Register<TId, TProvider>(Type type, Dictionary<string, Func<IList, object>> providers)
            where TId : IdAttribute where TProvider : IdAttribute
        {
            foreach (TId declared in type.GetCustomAttributes<TId>())
            {
                MethodInfo method = type.GetMethods(BindingFlags.Public | BindingFlags.Static)
                    .FirstOrDefault(m => m.GetCustomAttributes<TProvider>().Any(p => p.Id == declared.Id));
                if (method != null)
                    providers[declared.Id] = args => method.Invoke(null, new object[] { initInfo, args });
                else if (type.GetConstructor(new[] { typeof(IInitializationInfo) }) != null)
                    providers[declared.Id] = args => Activator.CreateInstance(type, initInfo);
            }
        }

        public IGenerator<T> GetGenerator<T>(string id, params object[] args)
        {
            return GetGenerator1<T>(id, args);
        }

        public IGenerator<T> GetGenerator1<T>(string id, IList args)
        {
            Func<IList, object> provider;
            if (generatorProviders.TryGetValue(id, out provider))
                return (IGenerator<T>)provider(args);
            string[] names;
            RecordNames.TryGetValue(id, out names);
            return (IGenerator<T>)new RecordGenerator(id, names ?? new string[0]);
        }

        public IRelationAccessor GetRelationAccessor(string id, params object[] args)
        {
            return GetRelationAccessor1(id, args);
        }

        public IRelationAccessor GetRelationAccessor1(string id, IList args)
        {
            Func<IList, object> provider;
            if (relationProviders.TryGetValue(id, out provider))
                return (IRelationAccessor)provider(args);
            switch (id)
            {
                case "torneTec_EIF_Nameable":
                    {
                        // args: container, name, flags
                        var container = (torneTec.EIF.Container.Container)args[0];
                        IDataAccessor<string> name = container.Get<IDataAccessor<string>>("Name");
                        return new FilteredRelation(container.Get<IRelationAccessor>(id), node => name.GetValue(node) == (string)args[1]);
                    }
                case "torneTec_EIF_Segmentable":
                    {
                        // args: container, address function, enabled function, flags
                        var container = (torneTec.EIF.Container.Container)args[0];
                        var address = (Func<ulong>)args[1];
                        ulong offset;
                        return new FilteredRelation(container.Get<IRelationAccessor>(id), node => Segmentable.GetOffset(
                            node, GetDataAccessor<ulong>("Address"), GetDataAccessor<ulong>("AddressEnd"), address(), out offset));
                    }
            }
            Relation relation;
            if (!relations.TryGetValue(id, out relation))
                relations[id] = relation = new Relation();
            return relation;
        }

        public IDataAccessor<T> GetDataAccessor<T>(string id)
        {
            return new RecordAccessor<T>(id);
        }

        private class InitializationInfo : IInitializationInfo
        {
            public Access Access { get; set; }
            public Access BaseAccess { get; set; }
        }
    }

    /// <summary>
    /// A plain object of the shared data layer: the values its generator was given, named.
    /// </summary>
    public class DataRecord : IObjectBase
    {
        private readonly string[] names;

        public DataRecord(string id, string[] names, IList values)
        {
            Id = id;
            this.names = names;
            Values = values;
        }

        public string Id { get; private set; }
        public IList Values { get; private set; }

        public object this[string name]
        {
            get
            {
                int i = Array.IndexOf(names, name);
                return i >= 0 && i < Values.Count ? Values[i] : null;
            }
        }
    }

    internal class RecordGenerator : GeneratorBase<IObjectBase>
    {
        private readonly string id;
        private readonly string[] names;

        public RecordGenerator(string id, string[] names)
        {
            this.id = id;
            this.names = names;
        }

        public override IEnumerable<IObjectBase> GenerateMultiple1(int n, IList args)
        {
            return Enumerable.Range(0, n).Select(i => (IObjectBase)new DataRecord(id, names, args)).ToList();
        }
    }

    internal class RecordAccessor<T> : IDataAccessor<T>
    {
        private readonly string name;

        public RecordAccessor(string name)
        {
            this.name = name;
        }

        public T GetValue(IObjectBase obj)
        {
            object value = ((DataRecord)obj)[name];
            return value is T ? (T)value : default(T);
        }
    }

    /// <summary>
    /// A stored forest: each parent keeps its children in the order they were added.
    /// </summary>
    internal class Relation : IRelationAccessor, IForest<IObjectBase>
    {
        private readonly Dictionary<IObjectBase, List<IObjectBase>> children = new Dictionary<IObjectBase, List<IObjectBase>>();

        public void Add(IObjectBase child, IObjectBase parent)
        {
            Add(new[] { child }, parent);
        }

        public void Add(IEnumerable<IObjectBase> newChildren, IObjectBase parent)
        {
            List<IObjectBase> list;
            if (!children.TryGetValue(parent, out list))
                children[parent] = list = new List<IObjectBase>();
            list.AddRange(newChildren);
        }

        public IEnumerable<IObjectBase> TopNodes
        {
            get { return children.Keys.Where(node => !children.Values.Any(list => list.Contains(node))); }
        }

        public IEnumerable<IObjectBase> Children(IObjectBase parent)
        {
            List<IObjectBase> list;
            return children.TryGetValue(parent, out list) ? list : new List<IObjectBase>();
        }
    }

    /// <summary>
    /// A relation limited to the nodes that hold a condition: the children of a parent that hold
    /// it, and as top nodes the outermost nodes that hold it.
    /// </summary>
    internal class FilteredRelation : IRelationAccessor, IForest<IObjectBase>
    {
        private readonly IRelationAccessor relation;
        private readonly Func<IObjectBase, bool> holds;

        public FilteredRelation(IRelationAccessor relation, Func<IObjectBase, bool> holds)
        {
            this.relation = relation;
            this.holds = holds;
        }

        public void Add(IObjectBase child, IObjectBase parent)
        {
            relation.Add(child, parent);
        }

        public void Add(IEnumerable<IObjectBase> children, IObjectBase parent)
        {
            relation.Add(children, parent);
        }

        public IEnumerable<IObjectBase> TopNodes
        {
            get { return Outermost(relation.TopNodes); }
        }

        public IEnumerable<IObjectBase> Children(IObjectBase parent)
        {
            return ((IForest<IObjectBase>)relation).Children(parent).Where(holds);
        }

        private IEnumerable<IObjectBase> Outermost(IEnumerable<IObjectBase> nodes)
        {
            return nodes.SelectMany(node => holds(node) ? new[] { node } : Outermost(((IForest<IObjectBase>)relation).Children(node)));
        }
    }
}
