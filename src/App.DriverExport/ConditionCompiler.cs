/*
 * Compiles a condition script into an EProgram in three passes: ExpandPowerCalls rewrites every
 * power-call marker into inline statements, ExpandFlowBlocks recursively flattens block constructs
 * into label and jump statements, and CompileConditions splits the result on ';' and turns each
 * statement into conditions. Flow constructs are found through the FlowBuilders table, which pairs
 * each begin marker with a reader for its bodies and a finalizer that emits the flat text. A
 * single block counter, passed by reference through the recursion, numbers every block so that its
 * generated labels are distinct. Label statements yield no condition; they wait in a list and
 * attach to the next condition emitted. Any failure in any pass leaves the program null.
 */
using System;
using System.Collections.Generic;
using Dalvato.Go.Common.Helpers;
using Dalvato.Go.DataAcquisition.Engine.Drivers.Expressions;
using Dalvato.Tools.DataAcquisition.DriverGenerator.Conditions;

namespace App.DriverExport
{
    internal static class ConditionCompiler
    {
        private const char OpenParen = '(';
        private const char CloseParen = ')';
        private const char OpenBrace = '{';
        private const char CloseBrace = '}';
        private const string WriteCallBegin = "Write(";
        private const string CallEnd = ")";
        private const string JumpCallBegin = "JUMP(";
        private const string JumpFalseCallBegin = "JUMPFALSE(";
        private const string BreakStatement = "BREAK();";
        private const string ContinueStatement = "CONTINUE();";
        private const string PositivePowerRoutine = "LABEL(POSIPOWER);\r\nSET(RESULT)=FIX(1);\r\nLABEL(POSIPOWER_LOOP);\r\nIF(GET(EXP)=FIX(0)){JUMP(POSIPOWER_END);}\r\nSET(EXP_NEW)=GET(EXP)/FIX(2);\r\nSET(EXP_CHECK)=GET(EXP_NEW)*FIX(2);\r\nIF(GET(EXP)=GET(EXP_CHECK)){JUMP(POSIPOWER_UPDATE);}\r\nSET(RESULT)=GET(RESULT)*GET(BASE);\r\nLABEL(POSIPOWER_UPDATE);\r\nSET(EXP)=GET(EXP_NEW);\r\nSET(BASE)=GET(BASE)*GET(BASE);\r\nJUMP(POSIPOWER_LOOP);\r\nLABEL(POSIPOWER_END);\r\nRETURN(RESULT);";
        private const string ScientificNotationRoutine = "LABEL(SCIENTIFIC_NOTATION);\r\nSET(BASE)=FIX(10);\r\nIF(GET(EXP)<FIX(0)){JUMP(NEGA_EXP);}\r\nGOSUB(POSIPOWER);\r\nSET(RESULT)=GET(MANTISSA)*GET(RESULT);\r\nRETURN(RESULT);\r\nLABEL(NEGA_EXP);\r\nSET(EXP)=GET(EXP)*FIX(-1);\r\nGOSUB(POSIPOWER);\r\nSET(RESULT)=GET(MANTISSA)/GET(RESULT);\r\nRETURN(RESULT);";

        private static readonly string OpenParenText = new string(new char[] { OpenParen });
        private static readonly string CloseParenText = new string(new char[] { CloseParen });
        private static readonly string OpenBraceText = new string(new char[] { OpenBrace });
        private static readonly string IfBegin = string.Concat(StringTable.ReadString(215469), OpenParenText);
        private static readonly string ElseBegin = string.Concat(StringTable.ReadString(215474), OpenBraceText);
        private static readonly string WhileBegin = string.Concat(StringTable.ReadString(215483), OpenParenText);
        private static readonly string LabelBegin = string.Concat(StringTable.ReadString(17784), OpenParenText);
        private static readonly string LabelEnd = CloseParenText;

        /// <summary>
        /// Static initializers run in textual order, so IfBegin and WhileBegin must stay declared
        /// above this table; if they were moved below it, the items would capture null markers.
        /// </summary>
        private static FlowBuilderItem[] FlowBuilders = new FlowBuilderItem[]
        {
            new FlowBuilderItem(IfBegin, new BlocksBuilder(ReadIfElseBlocks), new FlowFinalizer(BuildIfElse)),
            new FlowBuilderItem(WhileBegin, new BlocksBuilder(ReadSingleBlock), new FlowFinalizer(BuildWhile)),
        };

        private static readonly string PowerCallBegin = string.Concat(StringTable.ReadString(215494), OpenParenText);

        /// <summary>
        /// Compiles a condition script into a program of conditions.
        /// The program is null when the script could not be compiled.
        /// </summary>
        public static void CompileConditions(string source, out EProgram program)
        {
            // Set first so that each early return leaves the caller with null.
            program = null;
            // A null result means some power call did not have exactly three arguments.
            source = ExpandPowerCalls(source);
            if (source == null)
            {
                return;
            }

            // Starts at zero, so the first block found gets number 1.
            int blockCounter = 0;
            source = ExpandFlowBlocks(source, ref blockCounter);
            if (source == null)
            {
                return;
            }

            // Appends ';' to end the script's last statement, then a fixed closing statement read
            // from the string table, also ended by ';'.
            FastStringBuilder builder = new FastStringBuilder();
            builder.Append(source);
            builder.Append(';');
            builder.Append(StringTable.ReadString(212782));
            builder.Append(StringTable.ReadString(1517));
            builder.Append(';');
            source = builder.ToString();

            // RemoveEmptyEntries drops the empty pieces left by doubled separators, such as the
            // ';' that AppendStatement adds after a body that already ends in one.
            string[] statements = source.Split(new char[] { ';' }, StringSplitOptions.RemoveEmptyEntries);
            List<ECondition> conditions = new List<ECondition>();
            // Labels read but not yet attached; any still pending after the last statement are not
            // attached to anything.
            List<string> pendingLabels = new List<string>();
            foreach (string statement in statements)
            {
                string trimmed = statement.Trim();
                // A non-null result means the statement has the write prefix and suffix read from
                // the table, and the returned text is used as the write target.
                string writeTarget = StringHelper.ConditionalChop(trimmed, StringTable.ReadString(212797), StringTable.ReadString(1517));
                if (writeTarget != null)
                {
                    // A write becomes two conditions, a value write then an operator write, for
                    // the same target. Pending labels go only on the first, so a jump to them
                    // reaches both.
                    ECondition valueWrite = new ECondition();
                    valueWrite.Expression = new RpnItemList();
                    valueWrite.Expression.Add(new RpnValueWriteReference(writeTarget));
                    AssignLabels(valueWrite, pendingLabels);
                    conditions.Add(valueWrite);

                    ECondition operatorWrite = new ECondition();
                    operatorWrite.Expression = new RpnItemList();
                    operatorWrite.Expression.Add(new RpnOperatorWriteReference(writeTarget));
                    conditions.Add(operatorWrite);
                    continue;
                }

                string label = StringHelper.ConditionalChop(trimmed, LabelBegin, LabelEnd);
                if (label != null)
                {
                    // Several labels in a row all collect here and are attached together to the
                    // next condition.
                    pendingLabels.Add(label);
                    continue;
                }

                ECondition parsed;
                // The boolean result is ignored; a null condition is what marks the failure, and
                // it aborts the whole compile with program still null.
                RpnConditionParser.TryParseCondition(trimmed, out parsed);
                if (parsed == null)
                {
                    return;
                }

                AssignLabels(parsed, pendingLabels);
                conditions.Add(parsed);
            }

            program = new EProgram();
            program.ConditionList = conditions;
        }

        /// <summary>
        /// Copies the pending labels onto the condition and empties the list, so each label ends up
        /// on exactly one condition. With none pending, Labels is left as it is.
        /// </summary>
        private static void AssignLabels(ECondition condition, List<string> pendingLabels)
        {
            if (pendingLabels.Count != 0)
            {
                condition.Labels = pendingLabels.ToArray();
                pendingLabels.Clear();
            }
        }

        /// <summary>
        /// Replaces the flow blocks (if/else, loops) of the script with labels and jumps.
        /// </summary>
        public static string ExpandFlowBlocks(string source, ref int blockCounter)
        {
            // Makes failures propagate: a missing closing character gives ExtractEnclosed a null
            // result, and the recursive call on it returns null.
            if (source == null)
            {
                return null;
            }

            FastStringBuilder builder = new FastStringBuilder();
            int position = 0;
            string head = null;
            string tail = null;
            // Scans every start position from 0 to the full length: head is the text before
            // position and tail the text from it. If no marker is found anywhere, the loop ends
            // when tail is empty, and the untouched source is appended after the loop.
            do
            {
                head = source.Substring(0, position);
                tail = source.Substring(position, source.Length - position);
                position++;
                foreach (FlowBuilderItem item in FlowBuilders)
                {
                    // The empty suffix means only the begin marker, which already ends in '(', is
                    // stripped.
                    string afterBegin = StringHelper.ConditionalChop(tail, item.Begin, string.Empty);
                    if (afterBegin == null)
                    {
                        continue;
                    }

                    // Text before the marker is copied unchanged.
                    if (!string.IsNullOrEmpty(head))
                    {
                        builder.Append(head);
                    }

                    // The counter is raised once for each block found. The finalizer receives the
                    // number taken here, so increments made by inner blocks do not change it.
                    int blockNumber = blockCounter + 1;
                    blockCounter = blockNumber;
                    // Reads up to the ')' that closes the '(' inside the marker. Balanced inner
                    // parentheses stay in the condition, and tail becomes the text after that ')'.
                    string condition = ExtractEnclosed(afterBegin, out tail, OpenParen, CloseParen);
                    // The condition is expanded as well. It shares the counter, so blocks inside
                    // it take the numbers after this one.
                    condition = ExpandFlowBlocks(condition, ref blockCounter);
                    if (condition == null)
                    {
                        return null;
                    }

                    // Each reader consumes its bodies from tail and hands back what follows them.
                    string[] blocks = item.BlocksBuilder.Invoke(tail, out tail);
                    for (int index = 0; index < blocks.Length; index++)
                    {
                        // Bodies are expanded before the finalizer runs. With nested blocks the
                        // outer one is numbered 1 and the inner 2, and inner constructs are
                        // already flat when the outer finalizer sees them.
                        blocks[index] = ExpandFlowBlocks(blocks[index], ref blockCounter);
                        if (blocks[index] == null)
                        {
                            return null;
                        }
                    }

                    string expanded = item.Finalizer.Invoke(condition, blocks, ref blockNumber);
                    builder.Append(expanded);
                    // Only one marker is handled per step: the remaining text becomes the new
                    // source, and scanning restarts at its first character.
                    source = tail;
                    position = 0;
                    break;
                }
            } while (!string.IsNullOrEmpty(tail));

            if (!string.IsNullOrEmpty(source))
            {
                builder.Append(source);
            }

            return builder.ToString();
        }

        /// <summary>
        /// Returns the text up to the matching closing character, or null when it is missing.
        /// </summary>
        private static string ExtractEnclosed(string text, out string rest, char open, char close)
        {
            // The opening character is assumed to be consumed already, so the first close
            // character that is not balanced by an open one ends the scan.
            int depth = 0;
            bool closed = false;
            List<char> inner = new List<char>();
            List<char> remainder = new List<char>();
            foreach (char character in text.ToCharArray())
            {
                if (closed)
                {
                    remainder.Add(character);
                    continue;
                }

                if (character == open)
                {
                    depth++;
                }
                else if (character == close)
                {
                    depth--;
                    // Example: for "a(b))c", the '(' raises depth to 1, the first ')' lowers it to
                    // 0, and the second takes it to -1. The result is "a(b)" with rest "c", and
                    // the closing ')' itself is dropped.
                    if (depth < 0)
                    {
                        closed = true;
                        continue;
                    }
                }

                inner.Add(character);
            }

            rest = new string(remainder.ToArray());
            // When no closing character is found, every character went to inner, rest is empty,
            // and null is returned.
            return closed ? new string(inner.ToArray()) : null;
        }

        private static string ExtractEnclosed(string text, out string rest)
        {
            return ExtractEnclosed(text, out rest, OpenBrace, CloseBrace);
        }

        /// <summary>
        /// Strips the '{' and reads to its matching '}', returning a one-element array.
        /// </summary>
        private static string[] ReadSingleBlock(string text, out string rest)
        {
            text = StringHelper.ConditionalChop(text, OpenBraceText, string.Empty);
            string body = ExtractEnclosed(text, out rest);
            return new string[] { body };
        }

        /// <summary>
        /// Returns two bodies only when the rest after the first body begins with the else marker
        /// (a table string followed by '{'). BuildIfElse chooses its layout from this array length.
        /// An unmatched second body is null, which makes ExpandFlowBlocks fail.
        /// </summary>
        private static string[] ReadIfElseBlocks(string text, out string rest)
        {
            string[] blocks = ReadSingleBlock(text, out rest);
            string afterElse = StringHelper.ConditionalChop(rest, ElseBegin, string.Empty);
            if (afterElse != null)
            {
                string elseBody = ExtractEnclosed(afterElse, out rest);
                blocks = new string[] { blocks[0], elseBody };
            }

            return blocks;
        }

        /// <summary>
        /// Labels are a table prefix plus the block number, so block 3 yields three labels ending
        /// in "3". With one body, the output is: start label, the condition as a statement, a call
        /// naming the end label, the body, then the end label. With two bodies, that call names the
        /// else label instead. The first body is then followed by a second kind of call naming the
        /// end label, then the else label, the second body and the end label.
        /// </summary>
        private static string BuildIfElse(string condition, string[] blocks, ref int blockCounter)
        {
            FastStringBuilder builder = new FastStringBuilder();
            string startLabel = StringTable.ReadString(212810) + blockCounter.ToString();
            string endLabel = StringTable.ReadString(212823) + blockCounter.ToString();
            string elseLabel = StringTable.ReadString(212832) + blockCounter.ToString();
            AppendCall(builder, LabelBegin, startLabel);
            AppendStatement(builder, condition);
            if (blocks.Length == 1)
            {
                AppendCall(builder, StringTable.ReadString(212843), endLabel);
                AppendStatement(builder, blocks[0]);
                AppendCall(builder, LabelBegin, endLabel);
            }
            else
            {
                AppendCall(builder, StringTable.ReadString(212843), elseLabel);
                AppendStatement(builder, blocks[0]);
                AppendCall(builder, StringTable.ReadString(212864), endLabel);
                AppendCall(builder, LabelBegin, elseLabel);
                AppendStatement(builder, blocks[1]);
                AppendCall(builder, LabelBegin, endLabel);
            }

            return builder.ToString();
        }

        /// <summary>
        /// Uses the same label prefixes as BuildIfElse; the block number keeps them apart. The
        /// output is: start label, the condition, a call naming the end label, the body, a call
        /// back to the start label, then the end label.
        /// </summary>
        private static string BuildWhile(string condition, string[] blocks, ref int blockCounter)
        {
            FastStringBuilder builder = new FastStringBuilder();
            string startLabel = StringTable.ReadString(212810) + blockCounter.ToString();
            string endLabel = StringTable.ReadString(212823) + blockCounter.ToString();
            AppendCall(builder, LabelBegin, startLabel);
            AppendStatement(builder, condition);
            AppendCall(builder, StringTable.ReadString(212843), endLabel);

            FastStringBuilder breakJump = new FastStringBuilder();
            AppendCall(breakJump, StringTable.ReadString(212864), endLabel);
            FastStringBuilder continueJump = new FastStringBuilder();
            AppendCall(continueJump, StringTable.ReadString(212864), startLabel);

            // Plain text replacement turns the first table token into a call naming the end label
            // and the second into a call naming the start label. Inner loops were finalized
            // earlier, so their tokens are already gone, and each token binds to its innermost
            // enclosing loop.
            blocks[0] = blocks[0].Replace(StringTable.ReadString(212875), breakJump.ToString());
            blocks[0] = blocks[0].Replace(StringTable.ReadString(212892), continueJump.ToString());
            AppendStatement(builder, blocks[0]);
            AppendCall(builder, StringTable.ReadString(212864), startLabel);
            AppendCall(builder, LabelBegin, endLabel);
            return builder.ToString();
        }

        /// <summary>
        /// Writes callBegin, the argument, ')' and ';' in that order, so callBegin must carry its
        /// own opening parenthesis.
        /// </summary>
        private static void AppendCall(FastStringBuilder builder, string callBegin, string argument)
        {
            builder.Append(callBegin);
            builder.Append(argument);
            builder.Append(CloseParen);
            builder.Append(';');
        }

        private static void AppendStatement(FastStringBuilder builder, string statement)
        {
            builder.Append(statement);
            builder.Append(';');
        }

        /// <summary>
        /// Replaces the power calls of the script with the power routine.
        /// Returns null when a call does not have three arguments.
        /// </summary>
        private static string ExpandPowerCalls(string source)
        {
            // A script without the marker is returned unchanged, with no trailing text added.
            if (!source.Contains(PowerCallBegin))
            {
                return source;
            }

            // Each element after the first starts just past one marker; the first holds the text
            // before the first call.
            string[] parts = source.Split(new string[] { PowerCallBegin }, StringSplitOptions.None);
            bool headDone = source.StartsWith(PowerCallBegin) & !string.IsNullOrEmpty(parts[0]);
            FastStringBuilder builder = new FastStringBuilder();
            foreach (string part in parts)
            {
                if (!headDone)
                {
                    builder.Append(part);
                    headDone = true;
                    continue;
                }

                string rest;
                // Splits the text after the marker into arguments and hands back whatever follows
                // the call as rest.
                List<string> arguments = RpnConditionParser.SplitArguments(part, out rest);
                if (arguments.Count != 3)
                {
                    return null;
                }

                // The call is replaced by statements that use the arguments in the order second,
                // first, third, with fixed table text around them. Example: if SplitArguments
                // yields a, b and c with rest "y", the output is "b;", a table prefix, "a;", fixed
                // lines, "c;", more fixed lines, then "y".
                builder.Append(arguments[1]);
                builder.Append(';');
                builder.Append(StringTable.ReadString(212915));
                builder.Append(arguments[0]);
                builder.Append(';');
                builder.Append(StringTable.ReadString(212980));
                builder.Append(StringTable.ReadString(213041));
                builder.Append(StringTable.ReadString(213100));
                builder.Append(StringTable.ReadString(213165));
                builder.Append(StringTable.ReadString(213216));
                builder.Append(StringTable.ReadString(213277));
                builder.Append(StringTable.ReadString(213372));
                builder.Append(StringTable.ReadString(213499));
                builder.Append(StringTable.ReadString(213624));
                builder.Append(StringTable.ReadString(213705));
                builder.Append(arguments[2]);
                builder.Append(';');
                builder.Append(StringTable.ReadString(213770));
                builder.Append(StringTable.ReadString(213821));
                builder.Append(StringTable.ReadString(213876));
                builder.Append(rest);
            }

            // This fixed text is appended once, at the end of the script, however many calls were
            // expanded.
            builder.Append(StringTable.ReadString(213995));
            builder.Append(StringTable.ReadString(214038));
            builder.Append(StringTable.ReadString(214606));
            builder.Append(StringTable.ReadString(215424));
            return builder.ToString();
        }
    }
}
