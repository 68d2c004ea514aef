// Stand-in for the interfaces of the host data framework (TorneTec.Hbc.Data with its Management
// and Helpers.Generator namespaces), which cannot be had here: only the members that the opcode
// module calls, plus the attribute ids that the host reads when it loads a module.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;

namespace TorneTec.Hbc.Data
{
    /// <summary>
    /// An object of the data framework.
    /// </summary>
    public interface IObjectBase
    {
    }

    public interface IGenerator<T>
    {
        T Generate(params object[] args);
        IEnumerable<T> GenerateMultiple(int n, params object[] args);
        IEnumerable<T> GenerateMultiple1(int n, IList args);
    }

    /// <summary>
    /// Both call forms of a generator end in GenerateMultiple1; Generate gives its first result.
    /// </summary>
    public abstract class GeneratorBase<T> : IGenerator<T>
    {
        public T Generate(params object[] args)
        {
            return GenerateMultiple1(1, args).FirstOrDefault();
        }

        public IEnumerable<T> GenerateMultiple(int n, params object[] args)
        {
            return GenerateMultiple1(n, args);
        }

        public abstract IEnumerable<T> GenerateMultiple1(int n, IList args);
    }

    public interface IDataAccessor<T>
    {
        T GetValue(IObjectBase obj);
    }

    public interface IRelationAccessor
    {
        void Add(IObjectBase child, IObjectBase parent);
        void Add(IEnumerable<IObjectBase> children, IObjectBase parent);
        IEnumerable<IObjectBase> TopNodes { get; }
    }

    /// <summary>
    /// Access to the data aspect of a data framework instance.
    /// </summary>
    public class Access
    {
        public Access(DataAspect dataAspect)
        {
            DataAspect = dataAspect;
        }

        public DataAspect DataAspect { get; private set; }
    }
}

namespace TorneTec.Hbc.Data.Helpers.Generator
{
    public interface IAccessorAccess
    {
        IGenerator<T> GetGenerator<T>(string id, params object[] args);
        IRelationAccessor GetRelationAccessor(string id, params object[] args);
        IDataAccessor<T> GetDataAccessor<T>(string id);
    }
}

namespace TorneTec.Hbc.Data.Management
{
    public interface IInitializationInfo
    {
        Access Access { get; }
        Access BaseAccess { get; }
    }

    /// <summary>
    /// An attribute that names a generator or relation accessor id.
    /// </summary>
    public abstract class IdAttribute : Attribute
    {
        protected IdAttribute(string id)
        {
            Id = id;
        }

        public string Id { get; private set; }
    }

    [AttributeUsage(AttributeTargets.Class, AllowMultiple = true)]
    public class GeneratorAttribute : IdAttribute
    {
        public GeneratorAttribute(string id) : base(id) { }
    }

    [AttributeUsage(AttributeTargets.Method)]
    public class GeneratorProviderAttribute : IdAttribute
    {
        public GeneratorProviderAttribute(string id) : base(id) { }
    }

    [AttributeUsage(AttributeTargets.Class, AllowMultiple = true)]
    public class RelationAccessorAttribute : IdAttribute
    {
        public RelationAccessorAttribute(string id) : base(id) { }
    }

    [AttributeUsage(AttributeTargets.Method)]
    public class RelationAccessorProviderAttribute : IdAttribute
    {
        public RelationAccessorProviderAttribute(string id) : base(id) { }
    }
}
