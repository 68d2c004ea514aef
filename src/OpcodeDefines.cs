/*
 * String ids that the opcode data handler uses to ask for objects, relations and generators. Each
 * id is declared const, so it can serve as an attribute argument or a switch case.
 */
namespace torneTec.EIF.Datahandler.Opcode
{
    /// <summary>
    /// Strong ids of the objects, relations and generators that the opcode data handler asks for;
    /// each id equals its own name.
    /// </summary>
    public static class OpcodeDefines
    {
        public const string torneTec_EIF_Opcode = "torneTec_EIF_Opcode";
        public const string torneTec_EIF_Opcode_Action = "torneTec_EIF_Opcode_Action";
        public const string torneTec_EIF_Opcode_Parameter = "torneTec_EIF_Opcode_Parameter";
        public const string torneTec_EIF_Opcode_Sequence = "torneTec_EIF_Opcode_Sequence";
        public const string torneTec_EIF_Opcode_Sequence_Info = "torneTec_EIF_Opcode_Sequence_Info";
        public const string torneTec_EIF_Opcode_SubSequence = "torneTec_EIF_Opcode_SubSequence";
        public const string torneTec_EIF_Opcode_SubSequence_Info = "torneTec_EIF_Opcode_SubSequence_Info";
        /// <summary>
        /// The three ids after this one are this id plus "_Prepare", "_Execute" and "_Post". Code
        /// may therefore build them by concatenation, as the example program does, and renaming one
        /// requires renaming all four together.
        /// </summary>
        public const string torneTec_EIF_Opcode_SubSequence_Element_Info = "torneTec_EIF_Opcode_SubSequence_Element_Info";
        public const string torneTec_EIF_Opcode_SubSequence_Element_Info_Prepare = "torneTec_EIF_Opcode_SubSequence_Element_Info_Prepare";
        public const string torneTec_EIF_Opcode_SubSequence_Element_Info_Execute = "torneTec_EIF_Opcode_SubSequence_Element_Info_Execute";
        public const string torneTec_EIF_Opcode_SubSequence_Element_Info_Post = "torneTec_EIF_Opcode_SubSequence_Element_Info_Post";
        public const string torneTec_EIF_Datahandler_Opcode_Action = "torneTec_EIF_Datahandler_Opcode_Action";
        public const string torneTec_EIF_Datahandler_Opcode_Info = "torneTec_EIF_Datahandler_Opcode_Info";
        public const string torneTec_EIF_Datahandler_Opcode_Sequence_Info = "torneTec_EIF_Datahandler_Opcode_Sequence_Info";
        public const string torneTec_EIF_Datahandler_Sequence = "torneTec_EIF_Datahandler_Sequence";
    }
}
