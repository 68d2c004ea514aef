/*- Notes -*/
// Methods whose names start with the GeneratorProvider() will be
// recognized as the generator provider for the generator types declared by
// the generator attribute.

using System.Collections;
using System.Collections.Generic;
using TorneTec.Hbc.Data;
using TorneTec.Hbc.Data.Management;
using torneTec.EIF.Datahandler;
using torneTec.EIF.Datahandler.Opcode.Generators;

#pragma warning disable 1591
#pragma warning disable 1592

namespace torneTec.EIF.Datahandler.Opcode.Generator
{
    /// <summary>
    /// Each of the five ids declared here has exactly one provider method below carrying the same
    /// id, so adding an id means adding both the attribute and a matching method.
    /// </summary>
    [Generator("torneTec_EIF_Datahandler_Opcode")]
    [Generator("torneTec_EIF_Datahandler_Opcode_Sequence")]
    [Generator("torneTec_EIF_Datahandler_Opcode_Modification")]
    [Generator("torneTec_EIF_Datahandler_Opcode_Action")]
    [Generator("torneTec_EIF_Datahandler_Opcode_Sequence_Info")]
    public class Generators
    {
        [GeneratorProvider("torneTec_EIF_Datahandler_Opcode")]
        public static IGenerator<IObjectBase> Opcode(IInitializationInfo initInfo, IList args)
        {
            // Builds a new OpcodeGenerator on every call and ignores initInfo; its constructor
            // casts args[0] and args[1] to Container, so args needs at least two items, the handle
            // first and the flags second, or the cast fails.
            return new OpcodeGenerator(args);
        }

        [GeneratorProvider("torneTec_EIF_Datahandler_Opcode_Sequence")]
        public static IGenerator<IObjectBase> OpcodeSequence(IInitializationInfo initInfo, IList args)
        {
            // Forwards to the data-layer generator registered under the shorter torneTec_EIF_ id
            // and passes args through unchanged; no local generator class is involved.
            return initInfo.Access.DataAspect.GetGenerator1<IObjectBase>("torneTec_EIF_Opcode_Sequence", args);
        }

        [GeneratorProvider("torneTec_EIF_Datahandler_Opcode_Modification")]
        public static IGenerator<IObjectBase> OpcodeModification(IInitializationInfo initInfo, IList args)
        {
            // Same forwarding as the sequence provider, only with the modification id.
            return initInfo.Access.DataAspect.GetGenerator1<IObjectBase>("torneTec_EIF_Opcode_Modification", args);
        }

        [GeneratorProvider("torneTec_EIF_Datahandler_Opcode_Action")]
        public static IGenerator<IObjectBase> OpcodeAction(IInitializationInfo initInfo, IList args)
        {
            // Builds a new ActionGenerator from args on each call; initInfo is not used.
            return new ActionGenerator(args);
        }

        [GeneratorProvider("torneTec_EIF_Datahandler_Opcode_Sequence_Info")]
        public static IGenerator<IObjectBase> OpcodeSequenceInfo(IInitializationInfo initInfo, IList args)
        {
            // Builds a new SequenceInfoGenerator from args on each call; initInfo is not used.
            return new SequenceInfoGenerator(args);
        }
    }
}
