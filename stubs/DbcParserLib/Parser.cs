// Stands in for the DbcParserLib package's Parser and Dbc (not served by any registry here). It reads
// the messages (BO_), their signals (SG_), value tables (VAL_), signal comments (CM_ SG_) and float
// signal types (SIG_VALTYPE_) of a DBC file; every other section is skipped.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Text.RegularExpressions;
using DbcParserLib.Model;

namespace DbcParserLib
{
    /// <summary>
    /// The content of one DBC file.
    /// </summary>
    public class Dbc
    {
        public Dbc(IEnumerable<Message> messages)
        {
            Messages = messages.ToList();
        }

        public IEnumerable<Message> Messages { get; }
    }

    public static class Parser
    {
        private const uint ExtendedIdFlag = 0x80000000;

        private static readonly Regex MessageLine =
            new Regex(@"^BO_\s+(?<id>\d+)\s+(?<name>\w+)\s*:\s*(?<dlc>\d+)\s+(?<transmitter>\w+)");

        private static readonly Regex SignalLine = new Regex(
            @"^SG_\s+(?<name>\w+)\s*(?<mux>M|m\d+M?)?\s*:\s*(?<start>\d+)\|(?<length>\d+)@(?<order>[01])(?<sign>[+-])\s*" +
            @"\(\s*(?<factor>[^,\s]+)\s*,\s*(?<offset>[^)\s]+)\s*\)\s*\[\s*(?<min>[^|\s]+)\s*\|\s*(?<max>[^\]\s]+)\s*\]\s*""(?<unit>[^""]*)""");

        private static readonly Regex SignalComment =
            new Regex(@"CM_\s+SG_\s+(?<id>\d+)\s+(?<name>\w+)\s+""(?<text>(?:[^""\\]|\\.)*)""\s*;", RegexOptions.Singleline);

        private static readonly Regex ValueTable =
            new Regex(@"VAL_\s+(?<id>\d+)\s+(?<name>\w+)\s+(?<pairs>(?:-?\d+\s+""[^""]*""\s*)*);");

        private static readonly Regex ValuePair = new Regex(@"(?<value>-?\d+)\s+""(?<text>[^""]*)""");

        private static readonly Regex SignalValueType =
            new Regex(@"SIG_VALTYPE_\s+(?<id>\d+)\s+(?<name>\w+)\s*:?\s*(?<type>[12])\s*;");

        public static Dbc ParseFromPath(string path)
        {
            return Parse(File.ReadAllText(path));
        }

        private static Dbc Parse(string text)
        {
            var messages = new List<Message>();
            Message current = null;

            foreach (var rawLine in text.Split('\n'))
            {
                var line = rawLine.Trim();
                var messageMatch = MessageLine.Match(line);
                if (messageMatch.Success)
                {
                    current = new Message
                    {
                        ID = uint.Parse(messageMatch.Groups["id"].Value) & ~ExtendedIdFlag,
                        Name = messageMatch.Groups["name"].Value,
                        Transmitter = messageMatch.Groups["transmitter"].Value
                    };
                    messages.Add(current);
                    continue;
                }

                var signalMatch = SignalLine.Match(line);
                if (signalMatch.Success)
                {
                    if (current == null)
                    {
                        // A signal before any message throws in this stub, and so does an
                        // unreadable BO_ or SG_ line below. DbcParserLib instead reports such a
                        // failure to its parse failure observer and goes on; the default observer
                        // ignores it.
                        throw new FormatException($"Signal {signalMatch.Groups["name"].Value} stands before any message.");
                    }

                    current.Signals.Add(new Signal
                    {
                        Name = signalMatch.Groups["name"].Value,
                        Parent = current,
                        Multiplexing = signalMatch.Groups["mux"].Success ? signalMatch.Groups["mux"].Value : null,
                        StartBit = ushort.Parse(signalMatch.Groups["start"].Value),
                        Length = ushort.Parse(signalMatch.Groups["length"].Value),
                        ByteOrder = byte.Parse(signalMatch.Groups["order"].Value),
                        ValueType = signalMatch.Groups["sign"].Value == "-" ? DbcValueType.Signed : DbcValueType.Unsigned,
                        Factor = ParseDouble(signalMatch.Groups["factor"].Value),
                        Offset = ParseDouble(signalMatch.Groups["offset"].Value),
                        Minimum = ParseDouble(signalMatch.Groups["min"].Value),
                        Maximum = ParseDouble(signalMatch.Groups["max"].Value),
                        Unit = signalMatch.Groups["unit"].Value
                    });
                    continue;
                }

                if (line.StartsWith("BO_ ", StringComparison.Ordinal) || line.StartsWith("SG_ ", StringComparison.Ordinal))
                {
                    throw new FormatException($"Cannot read line: {line}");
                }

                if (line.Length == 0)
                {
                    current = null;
                }
            }

            foreach (Match match in SignalComment.Matches(text))
            {
                var signal = FindSignal(messages, match);
                if (signal != null)
                {
                    signal.Comment = Regex.Unescape(match.Groups["text"].Value);
                }
            }

            foreach (Match match in ValueTable.Matches(text))
            {
                var signal = FindSignal(messages, match);
                if (signal != null)
                {
                    signal.ValueTableMap = ValuePair.Matches(match.Groups["pairs"].Value)
                        .ToDictionary(pair => int.Parse(pair.Groups["value"].Value), pair => pair.Groups["text"].Value);
                }
            }

            foreach (Match match in SignalValueType.Matches(text))
            {
                var signal = FindSignal(messages, match);
                if (signal != null)
                {
                    signal.ValueType = match.Groups["type"].Value == "1" ? DbcValueType.IEEEFloat : DbcValueType.IEEEDouble;
                }
            }

            return new Dbc(messages);
        }

        private static Signal FindSignal(IEnumerable<Message> messages, Match match)
        {
            var id = uint.Parse(match.Groups["id"].Value) & ~ExtendedIdFlag;
            return messages.FirstOrDefault(message => message.ID == id)?.Signals
                .FirstOrDefault(signal => signal.Name == match.Groups["name"].Value);
        }

        private static double ParseDouble(string value)
        {
            return double.Parse(value, NumberStyles.Float, CultureInfo.InvariantCulture);
        }
    }
}
