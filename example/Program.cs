/*
 * Runs the opcode module from the command line against one static data aspect. Main fills a handle
 * container with the aspect's access, an empty root record and the memory relation, and passes the
 * XML named by args[0] to the import generator. It then reads the stored records back by walking
 * relations downward from the root. With at least three arguments it also stores one memory
 * segment under the root and asks the opcode generator for the opcode at each later hex address.
 * Children and Hex serve every read and print step.
 */
namespace torneTec.EIF.Datahandler.Opcode.Example
{
    using System;
    using System.Collections.Generic;
    using System.Linq;
    using System.Xml;
    using TorneTec.Hbc.Data;
    using torneTec.Common.Foundation.BasicDataStructureInterfaces;
    using torneTec.EIF.Container;
    using torneTec.EIF.Datahandler.Opcode.Generators;

    /// <summary>
    /// Does the host's part: loads the module's assembly into the stand-in data aspect, imports the
    /// opcode description named by the first argument and prints what was stored. Further
    /// arguments give a memory segment (start address, bytes in hex) and the addresses at which
    /// opcodes are generated.
    /// </summary>
    public class Program
    {
        /// <summary>
        /// Static so the Children helper reaches the same aspect that Main loads and the generators
        /// write into; a relation is then asked for by id alone and yields the records stored under
        /// that id.
        /// </summary>
        private static DataAspect Aspect = new DataAspect();

        public static void Main(string[] args)
        {
            // Must come before any generator or relation is requested, so that the module's
            // declared ids are registered when Main asks for them.
            Aspect.Load(typeof(InfoGenerator).Assembly);
            // An empty record with no value names, so its indexer gives null for every name; it
            // only serves as the parent under which imported records and the segment are stored.
            IObjectBase root = new DataRecord("Root", new string[0], new object[0]);
            // Fetched once so that the handle and the later segment step use the same relation
            // object, and the opcode generator sees the segment added to it.
            IRelationAccessor memory = Aspect.GetRelationAccessor("torneTec_EIF_Datahandler_Memory");
            // Access is stored twice, unnamed and under "DataKernel"; Container keys each entry by
            // its type argument and name, so both entries coexist. The explicit type argument
            // stores root under IObjectBase rather than DataRecord.
            Container handle = new Container("Handle", "example host")
                .Add(Aspect.Access)
                .Add("DataKernel", Aspect.Access)
                .Add<IObjectBase>(root)
                .Add("torneTec_EIF_Datahandler_Memory", memory);
            // One empty flags container, shared by the import and the opcode generator.
            Container flags = new Container("Flags", "example flags");

            #region import
            var document = new XmlDocument();
            // Needs args[0]; with no arguments this throws IndexOutOfRangeException, and a missing
            // file or malformed XML throws here as well.
            document.Load(args[0]);
            // The import's output is read back below through relations keyed by the root, not from
            // the value this returns.
            Aspect.GetGenerator<IObjectBase>("torneTec_EIF_Datahandler_Opcode_Info").Generate(handle, document.DocumentElement, flags);

            // Hex expects Mask to be a byte sequence; Size is printed as stored.
            foreach (DataRecord format in Children("torneTec_EIF_Datahandler_Opcode_Format", root))
                Console.WriteLine("Format {0}: mask {1}, size {2}", format["Name"], Hex(format["Mask"]), format["Size"]);

            // Parameter must hold DataRecords, else Cast throws while the line is printed; a null
            // SequenceName prints as "none".
            foreach (DataRecord info in Children("torneTec_EIF_Datahandler_Opcode_Info", root))
                Console.WriteLine("Opcode {0}: code {1}, flags {2}, format {3}, parameters ({4}), sequence {5}",
                    info["Name"], Hex(info["Code"]), info["Flags"], info["FormatName"],
                    string.Join(", ", ((IEnumerable<IObjectBase>)info["Parameter"]).Cast<DataRecord>().Select(p => p["Name"] + ": " + p["Type"])),
                    info["SequenceName"] ?? "none");

            foreach (DataRecord action in Children("torneTec_EIF_Datahandler_Opcode_Action_Prepare", root))
                Console.WriteLine("Prepare action {0}", action["Action"]);

            foreach (DataRecord sequence in Children("torneTec_EIF_Datahandler_Opcode_Sequence_Info", root))
            {
                Console.WriteLine("Sequence {0}: generate {1}, validate {2}", sequence["Name"], sequence["ActionGenerate"], sequence["ActionValidate"]);
                // Subsequences are children of each sequence record, and their elements are
                // children of each subsequence.
                foreach (DataRecord subsequence in Children(OpcodeDefines.torneTec_EIF_Opcode_SubSequence_Info, sequence))
                {
                    Console.WriteLine("  Subsequence {0}", subsequence["Action"]);
                    // Builds the element relation id by suffix: the element id plus "_Prepare"
                    // equals OpcodeDefines' Prepare constant, and likewise for Execute and Post.
                    // Each element's Arguments must be a string sequence.
                    foreach (string phase in new[] { "Prepare", "Execute", "Post" })
                        foreach (DataRecord element in Children(OpcodeDefines.torneTec_EIF_Opcode_SubSequence_Element_Info + "_" + phase, subsequence))
                            Console.WriteLine("    {0}: {1} {2} ({3})", phase, element["Type"], element["Name"], string.Join(", ", (IEnumerable<string>)element["Arguments"]));
                }
            }
            #endregion

            #region opcodes
            // Without both a start address and a byte list, Main stops after the import printout.
            if (args.Length < 3)
                return;
            // Parsed as hex, so "1000" means 0x1000; Convert with base 16 also accepts a leading
            // 0x.
            ulong start = Convert.ToUInt64(args[1], 16);
            // The bytes arrive as one argument split on spaces, so the shell must quote it: "12 34
            // AB" gives 0x12, 0x34, 0xAB. RemoveEmptyEntries makes repeated spaces harmless.
            List<byte> content = args[2].Split(' ', StringSplitOptions.RemoveEmptyEntries).Select(b => Convert.ToByte(b, 16)).ToList();
            // AddressEnd is exclusive: start 0x1000 with 4 bytes gives 0x1004, which matches the
            // start <= target < end test of Segmentable.GetOffset.
            memory.Add(new DataRecord("Segment", new[] { "Address", "AddressEnd", "Content" }, new object[] { start, start + (ulong)content.Count, content }), root);

            // The generator is built once with the handle and flags, so each Generate call below
            // passes only the address.
            IGenerator<IObjectBase> opcodes = Aspect.GetGenerator<IObjectBase>("torneTec_EIF_Datahandler_Opcode", handle, flags);
            foreach (string address in args.Skip(3))
            {
                // Each address is parsed as hex, like the start. A null result gets its own line,
                // because the next line would otherwise index a null record.
                var opcode = (DataRecord)opcodes.Generate(Convert.ToUInt64(address, 16));
                if (opcode == null)
                    Console.WriteLine("Opcode at {0}: null", address);
                else
                    Console.WriteLine("Opcode at 0x{0:X}: offset {1}, bytes {2}", opcode["Address"], opcode["Offset"], Hex(opcode["Content"]));
            }
            #endregion
        }

        /// <summary>
        /// Throws InvalidCastException if the accessor is not a forest. A child that is not a
        /// DataRecord only throws once the result is enumerated, because Cast is lazy.
        /// </summary>
        private static IEnumerable<DataRecord> Children(string relationId, IObjectBase parent)
        {
            return ((IForest<IObjectBase>)Aspect.GetRelationAccessor(relationId)).Children(parent).Cast<DataRecord>();
        }

        private static string Hex(object bytes)
        {
            // Two uppercase hex digits per byte, joined by spaces: bytes 0x00 and 0xFC give "00
            // FC".
            return string.Join(" ", ((IEnumerable<byte>)bytes).Select(b => b.ToString("X2")));
        }
    }
}
