/*
 * Turns one sequence definition element from XML into a sequence object plus its subsequences,
 * using generators and relation accessors supplied by the caller. Generate reads the sequence's
 * name, parameters and optional actions and creates the sequence first. It then walks each
 * Subsequence child, creating the subsequence and three element lists for its Prepare, Execute and
 * Post parts. The relation accessors link each element list to its subsequence and each
 * subsequence to the sequence, so the sequence must exist before that loop.
 * GenerateSubSequenceElement builds the element lists, and the class keeps no state beyond three
 * static import schemas.
 */
using System.Collections.Generic;
using TorneTec.Hbc.Data;
using System.Xml;
using torneTec.EIF.Datahandler.Opcode;
using torneTec.EIF.XmlImporter;

namespace torneTec.EIF.Datahandler.Opcode.Functions
{
    public class OpcodeSequenceInfo
    {
        /// <summary>
        /// Schema for the sequence element itself, where only the first Name value is used;
        /// parameters are read separately below from the name and type attributes of each Parameter
        /// child.
        /// </summary>
        static XMLImporter.XMLImportSchema[] torneTec_EIF_Opcode_SequenceType =
            new XMLImporter.XMLImportSchema[] {
                new XMLImporter.XMLImportSchema("Name",     XMLImporter.XMLNodeImportType.SingleElement), 
                new XMLImporter.XMLImportSchema("Parameter", XMLImporter.XMLNodeImportType.SingleElement, "")
            };

        /// <summary>
        /// Schema for an Actions child, used both for the sequence and for each Subsequence;
        /// subsequences use only the Generate entry.
        /// </summary>
        static XMLImporter.XMLImportSchema[] torneTec_EIF_Opcode_SequenceType_Actions =
            new XMLImporter.XMLImportSchema[] {
                new XMLImporter.XMLImportSchema("Generate",     XMLImporter.XMLNodeImportType.SingleElement, ""), 
                new XMLImporter.XMLImportSchema("Validate",     XMLImporter.XMLNodeImportType.SingleElement, "")
            };

        /// <summary>
        /// Schema for each Sequence or Opcode call; Arguments has null as its third value, and the
        /// loops below treat a null first entry as no arguments.
        /// </summary>
        static XMLImporter.XMLImportSchema[] torneTec_EIF_Opcode_SubSequenceElementType =
            new XMLImporter.XMLImportSchema[] {
                new XMLImporter.XMLImportSchema("Name",     XMLImporter.XMLNodeImportType.SingleElement, ""), 
                new XMLImporter.XMLImportSchema("Arguments", XMLImporter.XMLNodeImportType.SingleElement, null)
            };

        public static IObjectBase Generate(XmlElement xmlElement,
            //Relations
            IRelationAccessor iRelSubSequence,
            IRelationAccessor iRelSubSequenceElementPrepare,
            IRelationAccessor iRelSubSequenceElementExecute,
            IRelationAccessor iRelSubSequenceElementPost,
            //Generatoren
            IGenerator<IObjectBase> iGenSequence,
            IGenerator<IObjectBase> iGenSubSequence,
            IGenerator<IObjectBase> iGenSubSequenceElement,
            IGenerator<IObjectBase> iGenParameter)
        {
            Dictionary<string, List<string>> dict = XMLImporter.GetXMLContent(xmlElement, torneTec_EIF_Opcode_SequenceType);
            XmlNode actionNode = xmlElement.SelectSingleNode("Actions");
            XmlNodeList subsequenceElement = xmlElement.SelectNodes("Subsequence");

            string sequenceName = dict["Name"][0];
            List<IObjectBase> parameterList = new List<IObjectBase>();
            string actionForSequenceGenerate = "";
            string actionForSequenceValidate = "";
            // Each direct Parameter child must carry both name and type attributes; GetNamedItem
            // returns null for a missing one, and reading Value then throws.
            foreach (XmlElement xelem in xmlElement.SelectNodes("Parameter"))
            {
                string name = xelem.Attributes.GetNamedItem("name").Value;
                string type = xelem.Attributes.GetNamedItem("type").Value;
                parameterList.Add(iGenParameter.Generate(name, type));
            }

            // Without an Actions child, both action strings stay empty rather than null.
            if (actionNode != null)
            {
                Dictionary<string, List<string>> actionDict = XMLImporter.GetXMLContent(actionNode, torneTec_EIF_Opcode_SequenceType_Actions);
                actionForSequenceGenerate = actionDict["Generate"][0];
                actionForSequenceValidate = actionDict["Validate"][0];
            }

            // The sequence is created before any subsequence so that iRelSubSequence can link each
            // subsequence to it inside the loop.
            IObjectBase opcodeSequence = iGenSequence.Generate(sequenceName, parameterList, actionForSequenceGenerate, actionForSequenceValidate);

            foreach (XmlNode xnode in subsequenceElement)
            {
                string subsequenceAction = "";
                
                // Only the Generate action applies to a subsequence, so a Validate entry here is
                // not read; a missing Actions child leaves the action empty.
                XmlNode subSequenceActionNode = xnode.SelectSingleNode("Actions");

                if (subSequenceActionNode != null)
                {
                    Dictionary<string, List<string>> actionDict = XMLImporter.GetXMLContent(subSequenceActionNode, torneTec_EIF_Opcode_SequenceType_Actions);
                    subsequenceAction = actionDict["Generate"][0];
                }

                IObjectBase sbSequence = iGenSubSequence.Generate(subsequenceAction);

                // Each phase gets its own list: several Prepare (or Execute, or Post) children of
                // one Subsequence are merged into one list, and a phase with none yields an empty
                // list.
                List<IObjectBase> seqPrepareSequence = GenerateSubSequenceElement(
                    iGenSubSequenceElement,	
                    xnode.SelectNodes("Prepare"));
                List<IObjectBase> seqExecuteSequence = GenerateSubSequenceElement(
                    iGenSubSequenceElement,	
                    xnode.SelectNodes("Execute"));
                List<IObjectBase> seqPostSequence = GenerateSubSequenceElement(
                    iGenSubSequenceElement,	
                    xnode.SelectNodes("Post"));

                // Relations run from each element list to its subsequence and then from the
                // subsequence to the sequence, one full set per Subsequence child.
                iRelSubSequenceElementPrepare.Add(seqPrepareSequence, sbSequence);
                iRelSubSequenceElementExecute.Add(seqExecuteSequence, sbSequence);
                iRelSubSequenceElementPost.Add(seqPostSequence, sbSequence);

                iRelSubSequence.Add(sbSequence, opcodeSequence);
            }
            return opcodeSequence;
        }

        /// <summary>
        /// Builds the call elements of one phase from the matching nodes. Within each node, all
        /// Sequence children are generated before all Opcode children, so their document order is
        /// not kept: Opcode A, Sequence B, Opcode C in one Execute node gives the list B, A, C.
        /// </summary>
        private static List<IObjectBase> GenerateSubSequenceElement(IGenerator<IObjectBase> iGenSubSequenceElement, XmlNodeList xNodeList)
        {
            List<IObjectBase> returnList = new List<IObjectBase>();
            foreach (XmlNode xNode in xNodeList)
            {
                XmlNodeList elementSequences = xNode.SelectNodes("Sequence");
                XmlNodeList elementOpcodes = xNode.SelectNodes("Opcode");

                // the subsequence elements are either calls of existing sequences or calls of opcodes
                // generate the subsequence elements and store them in the return list

                foreach (XmlNode sequenceNode in elementSequences)
                {
                    Dictionary<string, List<string>> dict = XMLImporter.GetXMLContent(sequenceNode, torneTec_EIF_Opcode_SubSequenceElementType);
                    List<string> arguments = dict["Arguments"];
                        
                    // A null first entry means no Arguments were given, so an empty list is passed
                    // instead.
                    if (arguments[0] == null)
                    {
                        arguments = new List<string>();
                    }

                    // The type tag tells the element generator that this call refers to another
                    // sequence by name.
                    returnList.Add (
                        iGenSubSequenceElement.Generate(dict["Name"][0], OpcodeDefines.torneTec_EIF_Opcode_Sequence, arguments));
                }

                foreach (XmlNode opcodeNode in elementOpcodes)
                {
                    Dictionary<string, List<string>> dict = XMLImporter.GetXMLContent(opcodeNode, torneTec_EIF_Opcode_SubSequenceElementType);
                    List<string> arguments = dict["Arguments"];
                        
                    if (arguments[0] == null)
                    {
                        arguments = new List<string>();
                    }

                    // Same as the loop above, but each element is tagged as a plain opcode call.
                    returnList.Add(
                        iGenSubSequenceElement.Generate(dict["Name"][0], OpcodeDefines.torneTec_EIF_Opcode, arguments));
                }
            }
            return returnList;
        }

        /// <summary>
        /// Returns a fixed identifier string that does not depend on any instance data.
        /// </summary>
        public override string ToString()
        {
            return "torneTec_EIF_Datahandler_Function_Opcode_Sequence_Info";
        }
    }
}
