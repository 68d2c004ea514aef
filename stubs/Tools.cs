// Stand-in for the EIF tool and action libraries, which cannot be had here: argument schema
// checks, conversion of values into bytes, and evaluation of action texts.
using System;
using System.Collections;
using System.Globalization;

namespace torneTec.EIF.Tools
{
    public static class ArgumentParser
    {
        /// <summary>
        /// The index of the first set whose length and types fit the arguments, else -1.
        /// </summary>
        public static int CheckArgumentSchema(IList args, Type[][] sets)
        {
            for (int i = 0; i < sets.Length; i++)
            {
                int j = 0;
                while (j < args.Count && j < sets[i].Length && sets[i][j].IsInstanceOfType(args[j]))
                    j++;
                if (j == args.Count && j == sets[i].Length)
                    return i;
            }
            return -1;
        }
    }
}

namespace torneTec.EIF.Tools.Dataaspect
{
    public static class BitHandler
    {
        [Flags]
        public enum Flags
        {
            LSBFirst = 1,
            MSBFirst = 2,
            MSBOrder = 4
        }

        /// <summary>
        /// The value in (bitSize + 7) / 8 bytes, most significant first under MSBFirst, else least
        /// significant first. The module passes 0 for both offsets, which are not used here.
        /// </summary>
        public static byte[] ConvertValueU(ulong value, uint bitOffset, uint byteOffset, uint bitSize, Flags flags)
        {
            var bytes = new byte[(bitSize + 7) / 8];
            for (int i = 0; i < bytes.Length && i < 8; i++)
                bytes[i] = (byte)(value >> (8 * i));
            if ((flags & Flags.MSBFirst) != 0)
                Array.Reverse(bytes);
            return bytes;
        }
    }
}

namespace torneTec.EIF.Action
{
    public interface IFFunctionProcessor
    {
        object Evaluate(string expression);
    }

    /// <summary>
    /// Evaluates a number, decimal or 0x hex, to a boxed ulong.
    /// </summary>
    public class FunctionProcessorStandard2 : IFFunctionProcessor
    {
        public object Evaluate(string expression)
        {
            string text = expression.Trim();
            if (text.StartsWith("0x", StringComparison.OrdinalIgnoreCase))
                return ulong.Parse(text.Substring(2), NumberStyles.HexNumber, CultureInfo.InvariantCulture);
            return ulong.Parse(text, CultureInfo.InvariantCulture);
        }
    }

    public static class Action
    {
        public static object ProcessAction(IFFunctionProcessor functionProcessor, string action)
        {
            return functionProcessor.Evaluate(action);
        }
    }
}
