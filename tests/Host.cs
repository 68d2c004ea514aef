/*
 * Gives each test its own data aspect with the module loaded, and a handle holding the aspect's
 * access and a root record. Import passes that handle, an XML element and a new flags container to
 * the import generator. Children then reads back the records stored under a parent in a named
 * relation. Xml and Example produce the element that Import takes.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Xml;
using TorneTec.Hbc.Data;
using torneTec.Common.Foundation.BasicDataStructureInterfaces;
using torneTec.EIF.Datahandler.Opcode.Generators;

namespace torneTec.EIF.Datahandler.Opcode.Tests
{
    using torneTec.EIF.Container;

    /// <summary>
    /// Does the host's part for the tests: a data aspect that loaded the module's assembly, and a
    /// handle with its accesses and the object under which results are stored.
    /// </summary>
    public class Host
    {
        /// <summary>
        /// One aspect per Host keeps each test's stored relations apart; a test that compares two
        /// imports creates two Hosts.
        /// </summary>
        public readonly DataAspect Aspect = new DataAspect();
        /// <summary>
        /// The parent of every imported record; ImportTests checks that Import returns this same
        /// object.
        /// </summary>
        public readonly IObjectBase Root = new DataRecord("Root", new string[0], new object[0]);
        public readonly Container Handle;

        public Host()
        {
            Aspect.Load(typeof(InfoGenerator).Assembly);
            // Unlike the example program's handle, this one carries no memory relation, so it
            // supports the import but not opcode generation.
            Handle = new Container("Handle", "test host")
                .Add(Aspect.Access)
                .Add("DataKernel", Aspect.Access)
                .Add<IObjectBase>(Root);
        }

        public IGenerator<IObjectBase> Generator(string id, params object[] args)
        {
            return Aspect.GetGenerator<IObjectBase>(id, args);
        }

        public List<DataRecord> Children(string relationId, IObjectBase parent)
        {
            // Materialized with ToList so tests can index the records and count them more than
            // once.
            return ((IForest<IObjectBase>)Aspect.GetRelationAccessor(relationId)).Children(parent).Cast<DataRecord>().ToList();
        }

        public IObjectBase Import(XmlElement description)
        {
            // A new flags container per call, so no flag state carries over between imports.
            return Generator("torneTec_EIF_Datahandler_Opcode_Info").Generate(Handle, description, new Container("Flags", "test flags"));
        }

        public static XmlElement Xml(string text)
        {
            var document = new XmlDocument();
            document.LoadXml(text);
            return document.DocumentElement;
        }

        public static XmlElement Example()
        {
            // Reads opcodes.xml from the test binaries' directory, so the file has to be copied
            // there with the build.
            return Xml(File.ReadAllText(Path.Combine(AppContext.BaseDirectory, "opcodes.xml")));
        }
    }
}
