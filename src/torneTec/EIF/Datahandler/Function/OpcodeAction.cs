using System;
using System.Collections;
using System.Collections.Generic;
using System.Xml;
using TorneTec.Hbc.Data;
using torneTec.EIF.Tools;

namespace torneTec.EIF.Datahandler.Function
{
    /// <summary>
    /// Provides the creation of target specific opcode actions
    /// </summary>
    public class OpcodeAction
    {
        /// <summary>
        /// Generates multiple instances of opcode generator based on found argument list
        /// </summary>
        /// <param name="args"></param>
        /// <returns></returns>
        public static List<IObjectBase> Generate(IList args, IGenerator<IObjectBase> iGenOpcodeAction)
        {
            // check the argument list based on the supported argument sets
            int preset = ArgumentParser.CheckArgumentSchema(args, ParameterSets);

            // Always returned, even on an invalid argument set, so callers get an empty list
            // rather than null.
            List<IObjectBase> ConfigInfos = new List<IObjectBase>();

            // CheckArgumentSchema returns a negative index when args match none of ParameterSets.
            if (0 > preset)
            {
                // debug support 
                Console.WriteLine("{0}: Detected generator call with invalid parameter set", "torneTec_EIF_Datahandler_Opcode_Info");
                // An unmatched argument set is only logged to the console; no exception is thrown.
                return ConfigInfos; // empty list
            }

            // The case numbers are indexes into ParameterSets, so reordering that array changes
            // which branch each argument shape takes.
            switch (preset)
            {
                // based on the found parameter set
                case 0: //single string expression

                    ConfigInfos.Add(Generate((string)args[0], iGenOpcodeAction));
                    break;

                case 1: //single xml 
                    ConfigInfos.Add(Generate((XmlElement)args[0], iGenOpcodeAction));
                    break;

                case 2: //xml array

                    // Each element of the node list produces its own action. An empty node list
                    // gives an empty result.
                    foreach (XmlElement element in (XmlNodeList)args[0])
                    {
                        ConfigInfos.Add(Generate(element, iGenOpcodeAction));
                    }
                    break;
            }

            return ConfigInfos;
        }

        public static IObjectBase Generate(XmlElement Action, IGenerator<IObjectBase> iGenOpcodeAction)
        {
            // Only the element's inner text is used. Attributes and the child structure are
            // dropped before the string overload runs.
            return Generate(Action.InnerText, iGenOpcodeAction);
        }

        public static IObjectBase Generate(string Action, IGenerator<IObjectBase> iGenOpcodeAction)
        {
            // The string is passed unchanged to the supplied generator, which does all the
            // interpretation.
            return iGenOpcodeAction.Generate(Action);
        }

        /// <summary>
        /// Gets the strong id of the opcode action.
        /// </summary>
        /// <returns></returns>
        public override string ToString()
        {
            return "torneTec_EIF_Datahandler_Function_Opcode_Action";
        }

        #region signature sets

        /// <summary>
        /// The order defines the preset indexes used in Generate: 0 is a string, 1 is a single
        /// element and 2 is a node list.
        /// </summary>
        private static Type[][] ParameterSets = new Type[][]{ new Type[]{ typeof(string) },
                                                              new Type[]{ typeof(XmlElement) },
                                                              new Type[]{ typeof(XmlNodeList) } };
        #endregion
    }
}
