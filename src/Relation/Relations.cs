/*- Notes -*/
// Methods whose names start with the RelationAccessorProvider() will be
// recognized as the relation accessor provider for the relation accessor
// types declared by the relation accessor attribute.

using System.Collections;
using TorneTec.Hbc.Data;
using TorneTec.Hbc.Data.Management;

#pragma warning disable 1591
#pragma warning disable 1592

namespace torneTec.EIF.Datahandler.Opcode.Relation
{
    /// <summary>
    /// Twenty ids are declared on this class, and each one has exactly one provider method below.
    /// </summary>
    [RelationAccessor("torneTec_EIF_Datahandler_Opcode")]
    [RelationAccessor("torneTec_EIF_Datahandler_Opcode_Modification")]
    [RelationAccessor("torneTec_EIF_Datahandler_OpcodeInverse")]
    [RelationAccessor("torneTec_EIF_Datahandler_Opcode_Action")]
    [RelationAccessor("torneTec_EIF_Datahandler_Opcode_Format")]
    [RelationAccessor("torneTec_EIF_Datahandler_Opcode_Info")]
    [RelationAccessor("torneTec_EIF_Datahandler_Opcode_Action_Prepare")]
    [RelationAccessor("torneTec_EIF_Datahandler_Opcode_Sequence")]
    [RelationAccessor("torneTec_EIF_Datahandler_Opcode_Sequence_Info")]
    [RelationAccessor("torneTec_EIF_Datahandler_Opcode_Replacing")]
    [RelationAccessor("torneTec_EIF_Datahandler_Opcode_Area_Function")]
    [RelationAccessor("torneTec_EIF_Datahandler_Opcode_Inner")]

    [RelationAccessor("torneTec_EIF_Datahandler_Opcode_Sequence_Hook_Pre")]
    [RelationAccessor("torneTec_EIF_Datahandler_Opcode_Sequence_Hook_Post")]
    [RelationAccessor("torneTec_EIF_Datahandler_Opcode_Sequence_Execute")]
    [RelationAccessor("torneTec_EIF_Datahandler_Opcode_Sequence_Entry")]
    [RelationAccessor("torneTec_EIF_Datahandler_Opcode_Sequence_Exit")]

    [RelationAccessor("torneTec_EIF_Datahandler_Opcode_Sequence_All")]


    [RelationAccessor("torneTec_EIF_Datahandler_Opcode_Modification_Pre")]
    [RelationAccessor("torneTec_EIF_Datahandler_Opcode_Modification_Post")]

    public class Relations
    {
        /// <summary>
        /// Every provider in this class follows one pattern: it maps its
        /// "torneTec_EIF_Datahandler_" id to the matching "torneTec_EIF_" id in the shared data
        /// layer and passes args through unchanged. A new relation therefore needs an attribute on
        /// the class, a method here, and a registered data-layer id.
        /// </summary>
        [RelationAccessorProvider("torneTec_EIF_Datahandler_Opcode")]
        public static IRelationAccessor OpcodeRelation(IInitializationInfo initInfo, IList args)
        {
            // Only initInfo.Access is used; args are forwarded as given, so each caller's argument
            // shape must suit the data-layer accessor.
            return initInfo.Access.DataAspect.GetRelationAccessor1("torneTec_EIF_Opcode", args);
        }

        [RelationAccessorProvider("torneTec_EIF_Datahandler_Opcode_Modification")]
        public static IRelationAccessor OpcodeModificationRelation(IInitializationInfo initInfo, IList args)
        {
            return initInfo.Access.DataAspect.GetRelationAccessor1("torneTec_EIF_Opcode_Modification", args);
        }

        [RelationAccessorProvider("torneTec_EIF_Datahandler_OpcodeInverse")]
        public static IRelationAccessor OpcodeInverseRelation(IInitializationInfo initInfo, IList args)
        {
            // The lookup goes by exact string, and this id has no underscore between Opcode and
            // Inverse on both sides, unlike its neighbours.
            return initInfo.Access.DataAspect.GetRelationAccessor1("torneTec_EIF_OpcodeInverse", args);
        }

        /// <summary>
        /// specifies assignment of opcode to actions
        /// </summary>
        /// <param name="initInfo"></param>
        /// <param name="args"></param>
        /// <returns></returns>
        [RelationAccessorProvider("torneTec_EIF_Datahandler_Opcode_Action")]
        public static IRelationAccessor OpcodeActionRelation(IInitializationInfo initInfo, IList args)
        {
            return initInfo.Access.DataAspect.GetRelationAccessor1("torneTec_EIF_Opcode_Action", args);
        }

        /// <summary>
        /// specifies assignment of opcode to action format strings
        /// </summary>
        /// <param name="initInfo"></param>
        /// <param name="args"></param>
        /// <returns></returns>
        [RelationAccessorProvider("torneTec_EIF_Datahandler_Opcode_Format")]
        public static IRelationAccessor OpcodeFormatRelation(IInitializationInfo initInfo, IList args)
        {
            return initInfo.Access.DataAspect.GetRelationAccessor1("torneTec_EIF_Opcode_Format", args);
        }

        /// <summary>
        /// specifies assignment of opcode info to opcode
        /// </summary>
        /// <param name="initInfo"></param>
        /// <param name="args"></param>
        /// <returns></returns>
        [RelationAccessorProvider("torneTec_EIF_Datahandler_Opcode_Info")]
        public static IRelationAccessor OpcodeInfoRelation(IInitializationInfo initInfo, IList args)
        {
            return initInfo.Access.DataAspect.GetRelationAccessor1("torneTec_EIF_Opcode_Info", args);
        }

        /// <summary>
        /// specifies assignment of prepare actions to opcode
        /// </summary>
        /// <param name="initInfo"></param>
        /// <param name="args"></param>
        /// <returns></returns>
        [RelationAccessorProvider("torneTec_EIF_Datahandler_Opcode_Action_Prepare")]
        public static IRelationAccessor OpcodeActionPrepareRelation(IInitializationInfo initInfo, IList args)
        {
            // The action-prepare accessor comes from the data layer under the same suffix; nothing
            // else happens here.
            return initInfo.Access.DataAspect.GetRelationAccessor1("torneTec_EIF_Opcode_Action_Prepare", args);
        }

        /// <summary>
        /// specifies assignment of opcode to opcode info
        /// </summary>
        /// <param name="initInfo"></param>
        /// <param name="args"></param>
        /// <returns></returns>
        [RelationAccessorProvider("torneTec_EIF_Datahandler_Opcode_Sequence")]
        public static IRelationAccessor SequenceRelation(IInitializationInfo initInfo, IList args)
        {
            return initInfo.Access.DataAspect.GetRelationAccessor1("torneTec_EIF_Opcode_Sequence", args);
        }

        [RelationAccessorProvider("torneTec_EIF_Datahandler_Opcode_Sequence_Info")]
        public static IRelationAccessor SequenceInfoRelation(IInitializationInfo initInfo, IList args)
        { 
            // The sequence-info relation is resolved the same way as the plain sequence relation;
            // the two differ only in the id.
            return initInfo.Access.DataAspect.GetRelationAccessor1("torneTec_EIF_Opcode_Sequence_Info", args);
        }

        [RelationAccessorProvider("torneTec_EIF_Datahandler_Opcode_Replacing")]
        public static IRelationAccessor OpcodeReplacing(IInitializationInfo initInfo, IList args)
        { 
            return initInfo.Access.DataAspect.GetRelationAccessor1("torneTec_EIF_Opcode_Replacing", args);
        }

        [RelationAccessorProvider("torneTec_EIF_Datahandler_Opcode_Area_Function")]
        public static IRelationAccessor OpcodeAreaFunction(IInitializationInfo initInfo, IList args)
        { 
            return initInfo.Access.DataAspect.GetRelationAccessor1("torneTec_EIF_Opcode_Area_Function", args);
        }

        [RelationAccessorProvider("torneTec_EIF_Datahandler_Opcode_Inner")]
        public static IRelationAccessor OpcodeInner(IInitializationInfo initInfo, IList args)
        {
            return initInfo.Access.DataAspect.GetRelationAccessor1("torneTec_EIF_Opcode_Inner", args);
        }

        [RelationAccessorProvider("torneTec_EIF_Datahandler_Opcode_Sequence_Hook_Pre")]
        public static IRelationAccessor OpcodeSequenceHookPre(IInitializationInfo initInfo, IList args)
        {
            // The pre-hook and post-hook providers differ only in the suffix of the requested id.
            return initInfo.Access.DataAspect.GetRelationAccessor1("torneTec_EIF_Opcode_Sequence_Hook_Pre", args);
        }

        [RelationAccessorProvider("torneTec_EIF_Datahandler_Opcode_Sequence_Hook_Post")]
        public static IRelationAccessor OpcodeSequenceHookPost(IInitializationInfo initInfo, IList args)
        {
            return initInfo.Access.DataAspect.GetRelationAccessor1("torneTec_EIF_Opcode_Sequence_Hook_Post", args);
        }

        [RelationAccessorProvider("torneTec_EIF_Datahandler_Opcode_Sequence_Execute")]
        public static IRelationAccessor OpcodeSequenceExecute(IInitializationInfo initInfo, IList args)
        {
            // The execute, entry and exit providers below use the same forwarding, one id each.
            return initInfo.Access.DataAspect.GetRelationAccessor1("torneTec_EIF_Opcode_Sequence_Execute", args);
        }

        [RelationAccessorProvider("torneTec_EIF_Datahandler_Opcode_Sequence_Entry")]
        public static IRelationAccessor OpcodeSequenceEntry(IInitializationInfo initInfo, IList args)
        {
            return initInfo.Access.DataAspect.GetRelationAccessor1("torneTec_EIF_Opcode_Sequence_Entry", args);
        }

        [RelationAccessorProvider("torneTec_EIF_Datahandler_Opcode_Sequence_Exit")]
        public static IRelationAccessor OpcodeSequenceExit(IInitializationInfo initInfo, IList args)
        {
            return initInfo.Access.DataAspect.GetRelationAccessor1("torneTec_EIF_Opcode_Sequence_Exit", args);
        }

        [RelationAccessorProvider("torneTec_EIF_Datahandler_Opcode_Sequence_All")]
        public static IRelationAccessor OpcodeSequenceAll(IInitializationInfo initInfo, IList args)
        {
            // Resolves the sequence-wide relation id; args are passed through as for every other
            // provider here.
            return initInfo.Access.DataAspect.GetRelationAccessor1("torneTec_EIF_Opcode_Sequence_All", args);
        }

        [RelationAccessorProvider("torneTec_EIF_Datahandler_Opcode_Modification_Pre")]
        public static IRelationAccessor OpcodeModificationPre(IInitializationInfo initInfo, IList args)
        {
            // The pre-modification and post-modification providers pair up like the hook providers
            // and differ only in their suffix.
            return initInfo.Access.DataAspect.GetRelationAccessor1("torneTec_EIF_Opcode_Modification_Pre", args);
        }

        [RelationAccessorProvider("torneTec_EIF_Datahandler_Opcode_Modification_Post")]
        public static IRelationAccessor OpcodeModificationPost(IInitializationInfo initInfo, IList args)
        {
            return initInfo.Access.DataAspect.GetRelationAccessor1("torneTec_EIF_Opcode_Modification_Post", args);
        }
    }
}
