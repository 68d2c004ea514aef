/*
 * Tests ask a shared Host for generators by id, feed them XML, strings, node lists or addresses,
 * and check the DataRecords they return. Each generator is built from host.Handle and the flags
 * container. The memory test must add its segments to host.Handle before asking for the generator,
 * because the opcode lookup finds segments there.
 */
using System.Collections.Generic;
using System.Linq;
using TorneTec.Hbc.Data;
using Xunit;

namespace torneTec.EIF.Datahandler.Opcode.Tests
{
    using torneTec.EIF.Container;

    public class JobTests
    {
        /// <summary>
        /// xUnit makes a new JobTests for each test, so every test gets its own Host and flags, and
        /// memory added in one test is not seen by another.
        /// </summary>
        private readonly Host host = new Host();
        private readonly Container flags = new Container("Flags", "test flags");

        [Fact]
        public void SequenceInfoStoresSubsequencesAndTheirElements()
        {
            IGenerator<IObjectBase> generator = host.Generator("torneTec_EIF_Datahandler_Opcode_Sequence_Info", host.Handle, flags);

            var sequence = (DataRecord)generator.Generate(Host.Xml(
                "<Sequence><Name>Save</Name><Parameter name='reg' type='Register' /><Parameter name='slot' type='Immediate' />" +
                "<Actions><Generate>Gen</Generate><Validate>Val</Validate></Actions>" +
                "<Subsequence><Actions><Generate>First</Generate></Actions>" +
                "<Execute><Opcode><Name>ADD</Name><Arguments>sp</Arguments></Opcode><Sequence><Name>Inner</Name></Sequence></Execute></Subsequence>" +
                "<Subsequence><Prepare><Opcode><Name>RET</Name></Opcode></Prepare></Subsequence></Sequence>"));

            Assert.Equal("Save", sequence["Name"]);
            // ActionValidate is read from the Validate element inside Actions.
            Assert.Equal("Val", sequence["ActionValidate"]);
            Assert.Equal(new[] { "reg", "slot" }, ((IEnumerable<IObjectBase>)sequence["Parameter"]).Select(p => ((DataRecord)p)["Name"]));

            List<DataRecord> subsequences = host.Children(OpcodeDefines.torneTec_EIF_Opcode_SubSequence_Info, sequence);
            // A subsequence's Action comes from its Generate element, so the second one, which has
            // no Actions, gets an empty string rather than null.
            Assert.Equal(new[] { "First", "" }, subsequences.Select(s => s["Action"]));

            List<DataRecord> execute = host.Children(OpcodeDefines.torneTec_EIF_Opcode_SubSequence_Element_Info_Execute, subsequences[0]);
            // The XML lists the Opcode before the nested Sequence, but the records come back with
            // the Sequence first, and this test fixes that order.
            Assert.Equal(new[] { "Inner", "ADD" }, execute.Select(e => e["Name"]));
            Assert.Equal(new[] { OpcodeDefines.torneTec_EIF_Opcode_Sequence, OpcodeDefines.torneTec_EIF_Opcode }, execute.Select(e => e["Type"]));
            // An element with no Arguments still gets an empty list, not null.
            Assert.Empty((IEnumerable<string>)execute[0]["Arguments"]);
            Assert.Equal(new[] { "sp" }, (IEnumerable<string>)execute[1]["Arguments"]);
            Assert.Empty(host.Children(OpcodeDefines.torneTec_EIF_Opcode_SubSequence_Element_Info_Prepare, subsequences[0]));
            Assert.Equal("RET", host.Children(OpcodeDefines.torneTec_EIF_Opcode_SubSequence_Element_Info_Prepare, subsequences[1]).Single()["Name"]);

            // A plain string is not read as a sequence, and Generate returns null.
            Assert.Null(generator.Generate("Save"));
        }

        [Fact]
        public void ActionsFromStringElementAndNodeList()
        {
            IGenerator<IObjectBase> generator = host.Generator("torneTec_EIF_Datahandler_Opcode_Action", host.Handle, flags);
            System.Xml.XmlElement actions = Host.Xml("<Actions><A>Load</A><A>Store</A></Actions>");

            // A string gives one action with that text.
            Assert.Equal(new[] { "Reset" }, generator.GenerateMultiple(1, "Reset").Select(a => ((DataRecord)a)["Action"]));
            // An XmlElement gives one action with its children's text joined, so Load and Store
            // become LoadStore.
            Assert.Equal(new[] { "LoadStore" }, generator.GenerateMultiple(1, actions).Select(a => ((DataRecord)a)["Action"]));
            // A node list gives one action per node.
            Assert.Equal(new[] { "Load", "Store" }, generator.GenerateMultiple(1, actions.SelectNodes("A")).Select(a => ((DataRecord)a)["Action"]));
            // An input of any other kind, such as an int, gives no actions.
            Assert.Empty(generator.GenerateMultiple(1, 42));
            Assert.Equal("torneTec_EIF_Datahandler_Opcode_Action", generator.ToString());
        }

        [Fact]
        public void OpcodeAtAnAddressGetsTheSegmentThatHoldsIt()
        {
            IRelationAccessor memory = host.Aspect.GetRelationAccessor("torneTec_EIF_Datahandler_Memory");
            var first = new List<byte> { 1, 2, 3, 4 };
            var second = new List<byte> { 5, 6 };
            string[] names = { "Address", "AddressEnd", "Content" };
            // Each segment covers Address up to AddressEnd, so 0x1000 to 0x1004 holds the four
            // bytes of first.
            memory.Add(new DataRecord("Segment", names, new object[] { 0x1000UL, 0x1004UL, first }), host.Root);
            memory.Add(new DataRecord("Segment", names, new object[] { 0x2000UL, 0x2002UL, second }), host.Root);
            host.Handle.Add("torneTec_EIF_Datahandler_Memory", memory);
            IGenerator<IObjectBase> generator = host.Generator("torneTec_EIF_Datahandler_Opcode", host.Handle, flags);
            var breakPoints = new List<ulong> { 0x2001 };

            // 0x2001 falls in the segment starting at 0x2000, so the Offset is 0x2001 - 0x2000 =
            // 1, and that segment's list is returned as Content.
            var opcode = (DataRecord)generator.Generate(0x2001UL, breakPoints);

            Assert.Equal(0x2001UL, opcode["Address"]);
            Assert.Same(second, opcode["Content"]);
            Assert.Equal(1UL, opcode["Offset"]);
            Assert.Same(breakPoints, opcode["BreakPoints"]);

            // 0x1004 is the first segment's AddressEnd, so the end is exclusive and no segment
            // matches; the result is one null entry rather than an empty sequence.
            Assert.Equal(new IObjectBase[] { null }, generator.GenerateMultiple(1, 0x1004UL));

            // An argument that is not an address is passed on as a torneTec_EIF_Opcode record
            // whose only value is that argument.
            var forwarded = (DataRecord)generator.Generate("other");
            Assert.Equal("torneTec_EIF_Opcode", forwarded.Id);
            Assert.Equal(new object[] { "other" }, forwarded.Values.Cast<object>());
        }

        [Fact]
        public void ForwardingIdsReachTheDataLayersOwnIds()
        {
            // Datahandler ids lead to the data layer's own ids: the generator yields a
            // torneTec_EIF_Opcode_Sequence record, and both Replacing names return the same
            // accessor.
            Assert.Equal("torneTec_EIF_Opcode_Sequence", ((DataRecord)host.Generator("torneTec_EIF_Datahandler_Opcode_Sequence").Generate()).Id);
            Assert.Same(host.Aspect.GetRelationAccessor("torneTec_EIF_Opcode_Replacing"),
                        host.Aspect.GetRelationAccessor("torneTec_EIF_Datahandler_Opcode_Replacing"));
        }
    }
}
