/*
 * Tests the opcode import, using a fresh Host in each of the three tests. One imports the example
 * description and checks the stored formats, opcode infos, prepare actions and sequence. One
 * compares the mask bytes produced under little- and big-endian configuration. One expects a code
 * entry that names an unknown format to throw. The last two build small descriptions with
 * Description.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using TorneTec.Hbc.Data;
using torneTec.EIF.Dataobject.Definitions.Opcode;
using Xunit;

namespace torneTec.EIF.Datahandler.Opcode.Tests
{
    public class ImportTests
    {
        [Fact]
        public void ImportStoresFormatsInfosPrepareActionsAndSequences()
        {
            var host = new Host();

            // The import returns the root it stored under, so the relation lookups below start
            // from the right parent.
            Assert.Same(host.Root, host.Import(Host.Example()));

            List<DataRecord> formats = host.Children("torneTec_EIF_Datahandler_Opcode_Format", host.Root);
            Assert.Equal(new[] { "Short", "Long" }, formats.Select(f => f["Name"]));
            Assert.Equal(new byte[] { 0x00, 0xFC }, formats[0]["Mask"]);
            Assert.Equal(new byte[] { 0x00, 0x00, 0x00, 0xFC }, formats[1]["Mask"]);
            // Long's Size of 32 goes with its four mask and code bytes, while Short's values have
            // two.
            Assert.Equal((byte)32, formats[1]["Size"]);

            List<DataRecord> infos = host.Children("torneTec_EIF_Datahandler_Opcode_Info", host.Root);
            Assert.Equal(new[] { "ADD", "BL", "RET" }, infos.Select(i => i["Name"]));
            Assert.Equal(new byte[] { 0x00, 0x14 }, infos[0]["Code"]);
            Assert.Equal(new byte[] { 0x00, 0x00, 0x00, 0x94 }, infos[1]["Code"]);
            // Flags are stored as the enum, so two set bits compare equal to their OR.
            Assert.Equal(Flags.BranchRelative | Flags.ExecutionLinked, infos[1]["Flags"]);
            // Same, not Equal: the info's Format is the very record stored as the second format,
            // picked by FormatName.
            Assert.Same(formats[1], infos[1]["Format"]);
            Assert.Equal("Call", infos[1]["SequenceName"]);
            // SequenceArguments is a string sequence; BL passes one argument, "offset", to the
            // "Call" sequence.
            Assert.Equal(new[] { "offset" }, (IEnumerable<string>)infos[1]["SequenceArguments"]);
            Assert.Equal(new[] { "rd", "rs" }, ((IEnumerable<IObjectBase>)infos[0]["Parameter"]).Select(p => ((DataRecord)p)["Name"]));
            Assert.Equal("Add", infos[0]["ActionExecute"]);

            Assert.Equal(new[] { "ClearRegisters", "LoadStack" },
                host.Children("torneTec_EIF_Datahandler_Opcode_Action_Prepare", host.Root).Select(a => a["Action"]));

            DataRecord sequence = host.Children("torneTec_EIF_Datahandler_Opcode_Sequence_Info", host.Root).Single();
            Assert.Equal("Call", sequence["Name"]);
            Assert.Equal("GenerateCall", sequence["ActionGenerate"]);
        }

        [Fact]
        public void BigEndianGivesTheMaskBytesInReverseOrderOfLittle()
        {
            var little = new Host();
            // Two Hosts, so the two imported formats do not end up under one shared aspect.
            little.Import(Host.Xml(Description("Little", "")));
            var big = new Host();
            big.Import(Host.Xml(Description("Big", "")));

            // Mask 0x1234 in 16 bits: little endian gives 0x34 then 0x12, and big endian gives the
            // reverse, 0x12 then 0x34.
            Assert.Equal(new byte[] { 0x34, 0x12 }, little.Children("torneTec_EIF_Datahandler_Opcode_Format", little.Root)[0]["Mask"]);
            Assert.Equal(new byte[] { 0x12, 0x34 }, big.Children("torneTec_EIF_Datahandler_Opcode_Format", big.Root)[0]["Mask"]);
        }

        [Fact]
        public void CodeWithUnknownFormatNameFails()
        {
            var host = new Host();
            string code = "<Code><Name>X</Name><FormatName>Missing</FormatName><Code>0x1</Code></Code>";

            // The code's FormatName "Missing" matches no imported format ("F" is the only one),
            // and the import throws ArgumentOutOfRangeException.
            Assert.Throws<ArgumentOutOfRangeException>(() => host.Import(Host.Xml(Description("Little", code))));
        }

        /// <summary>
        /// One Config element with the given Endian attribute, one 16-bit format "F" with mask
        /// 0x1234 and prepare action "P", and then the code XML, if any, inside the same Opcodes
        /// element.
        /// </summary>
        private static string Description(string endian, string code)
        {
            return "<Opcodes><Config Endian='" + endian + "' /><Format><Name>F</Name><Mask>0x1234</Mask><Size>16</Size>" +
                   "<Actions><Prepare>P</Prepare></Actions></Format>" + code + "</Opcodes>";
        }
    }
}
