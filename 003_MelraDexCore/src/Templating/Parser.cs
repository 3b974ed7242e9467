using System;
using System.Collections.Generic;
using System.Globalization;
using System.Text;

namespace MelraDex.Core.Templating
{
    /// <summary>
    /// Parses the scripting templates of email and content templates: text with embedded Ruby in
    /// ERB tags. "&lt;%= expression %&gt;" writes a value, "&lt;% code %&gt;" runs code,
    /// "&lt;%# text %&gt;" is a comment, "-%&gt;" drops the line break that follows the tag, and
    /// "&lt;%%" writes "&lt;%". The code is a subset of Ruby: literals (numbers, 'single' and
    /// "double" quoted strings with #{} interpolation, true, false, nil, [arrays]), local variables
    /// and assignment, method calls and properties with "." (parentheses around arguments),
    /// indexing with [], the operators of arithmetic, comparison and logic (&amp;&amp; || ! and or
    /// not), "a ? b : c", if/elsif/else/end, unless, "if"/"unless" modifiers, for ... in ... end and
    /// blocks (do |x| ... end or { |x| ... }). A template that breaks these rules throws an
    /// ArgumentException naming the line. Processor runs what this returns.
    /// </summary>
    public class Parser
    {
        private static readonly HashSet<string> Keywords = new HashSet<string>(StringComparer.Ordinal)
        {
            "if", "elsif", "else", "end", "unless", "for", "in", "do", "then", "and", "or", "not", "true", "false", "nil"
        };

        private List<ScriptToken> _tokens;
        private int _position;
        private bool _noDoBlock;

        /// <summary>
        /// Parses a template into the program that Processor runs.
        /// </summary>
        public object Parse(string script)
        {
            _tokens = ScriptLexer.TokenizeTemplate(script ?? string.Empty);
            _position = 0;
            _noDoBlock = false;

            var program = new TemplateProgram();
            program.Statements = ParseStatements();
            Expect(ScriptTokenType.End, null);

            return program;
        }

        /// <summary>
        /// Parses a bare expression, e.g. the code inside #{} of a string.
        /// </summary>
        internal static ScriptExpression ParseExpressionSource(string source, int line)
        {
            var parser = new Parser();
            parser._tokens = ScriptLexer.TokenizeCode(source, line);
            parser._position = 0;

            ScriptExpression expression = parser.ParseExpression();
            parser.Expect(ScriptTokenType.End, null);

            return expression;
        }

        #region Statements

        private List<ScriptStatement> ParseStatements(params string[] terminators)
        {
            var statements = new List<ScriptStatement>();

            while (true)
            {
                while (Current.Type == ScriptTokenType.Newline)
                {
                    _position++;
                }

                if (Current.Type == ScriptTokenType.End || IsTerminator(Current, terminators))
                {
                    return statements;
                }

                statements.Add(ParseStatement());

                ScriptToken next = Current;
                bool separated = next.Type == ScriptTokenType.Newline || next.Type == ScriptTokenType.End ||
                    next.Type == ScriptTokenType.Text || next.Type == ScriptTokenType.OutputBegin ||
                    IsTerminator(next, terminators);
                if (!separated)
                {
                    throw Error(next, "unexpected '" + next.Value + "'");
                }
            }
        }

        private static bool IsTerminator(ScriptToken token, string[] terminators)
        {
            if (token.Type != ScriptTokenType.Identifier && token.Type != ScriptTokenType.Operator)
            {
                return false;
            }

            return Array.IndexOf(terminators, token.Value) >= 0;
        }

        private ScriptStatement ParseStatement()
        {
            ScriptToken token = Current;

            switch (token.Type)
            {
                case ScriptTokenType.Text:
                    _position++;
                    return new TextStatement { Line = token.Line, Text = token.Value };

                case ScriptTokenType.OutputBegin:
                    _position++;
                    if (Current.Type == ScriptTokenType.OutputEnd)
                    {
                        throw Error(Current, "'<%=' has no expression");
                    }
                    var output = new OutputStatement { Line = token.Line, Expression = ParseExpression() };
                    Expect(ScriptTokenType.OutputEnd, null);
                    return output;
            }

            if (IsKeyword(token, "if"))
            {
                return ParseIf(false);
            }
            if (IsKeyword(token, "unless"))
            {
                return ParseIf(true);
            }
            if (IsKeyword(token, "for"))
            {
                return ParseFor();
            }

            ScriptStatement statement = ParseSimpleStatement();

            // Modifiers: "statement if condition", "statement unless condition".
            while (IsKeyword(Current, "if") || IsKeyword(Current, "unless"))
            {
                ScriptToken modifier = Current;
                _position++;
                ScriptExpression condition = ParseExpression();
                if (modifier.Value == "unless")
                {
                    condition = new UnaryExpression { Line = modifier.Line, Operator = "!", Operand = condition };
                }

                var conditional = new IfStatement { Line = modifier.Line };
                conditional.Branches.Add(new IfBranch { Condition = condition, Body = new List<ScriptStatement> { statement } });
                statement = conditional;
            }

            return statement;
        }

        private ScriptStatement ParseSimpleStatement()
        {
            ScriptToken token = Current;

            if (token.Type == ScriptTokenType.Identifier && !Keywords.Contains(token.Value) &&
                Peek(1).Type == ScriptTokenType.Operator && Peek(1).Value == "=")
            {
                _position += 2;
                return new AssignmentStatement { Line = token.Line, Name = token.Value, Value = ParseExpression() };
            }

            return new ExpressionStatement { Line = token.Line, Expression = ParseExpression() };
        }

        private ScriptStatement ParseIf(bool negate)
        {
            ScriptToken start = Current;
            _position++;

            var statement = new IfStatement { Line = start.Line };

            ScriptExpression condition = ParseExpression();
            if (negate)
            {
                condition = new UnaryExpression { Line = start.Line, Operator = "!", Operand = condition };
            }
            SkipKeyword("then");
            statement.Branches.Add(new IfBranch { Condition = condition, Body = ParseStatements("elsif", "else", "end") });

            while (!negate && IsKeyword(Current, "elsif"))
            {
                _position++;
                condition = ParseExpression();
                SkipKeyword("then");
                statement.Branches.Add(new IfBranch { Condition = condition, Body = ParseStatements("elsif", "else", "end") });
            }

            if (IsKeyword(Current, "else"))
            {
                _position++;
                statement.Else = ParseStatements("end");
            }

            ExpectKeyword("end", start);
            return statement;
        }

        private ScriptStatement ParseFor()
        {
            ScriptToken start = Current;
            _position++;

            ScriptToken variable = Expect(ScriptTokenType.Identifier, null);
            if (Keywords.Contains(variable.Value))
            {
                throw Error(variable, "'" + variable.Value + "' cannot name a variable");
            }
            ExpectKeyword("in", variable);

            bool noDoBlock = _noDoBlock;
            _noDoBlock = true;
            ScriptExpression source = ParseExpression();
            _noDoBlock = noDoBlock;

            SkipKeyword("do");
            var statement = new ForStatement { Line = start.Line, Variable = variable.Value, Source = source };
            statement.Body = ParseBody("end");
            ExpectKeyword("end", start);

            return statement;
        }

        /// <summary>
        /// Statements of a loop or block body; "do" blocks are allowed again inside.
        /// </summary>
        private List<ScriptStatement> ParseBody(string terminator)
        {
            bool noDoBlock = _noDoBlock;
            _noDoBlock = false;
            List<ScriptStatement> body = ParseStatements(terminator);
            _noDoBlock = noDoBlock;

            return body;
        }

        #endregion

        #region Expressions

        private ScriptExpression ParseExpression()
        {
            return ParseWordLogic();
        }

        /// <summary>
        /// "and" / "or": lowest precedence, left to right.
        /// </summary>
        private ScriptExpression ParseWordLogic()
        {
            ScriptExpression left = ParseNot();

            while (IsKeyword(Current, "and") || IsKeyword(Current, "or"))
            {
                ScriptToken token = Current;
                _position++;
                left = new BinaryExpression { Line = token.Line, Operator = token.Value == "and" ? "&&" : "||", Left = left, Right = ParseNot() };
            }

            return left;
        }

        private ScriptExpression ParseNot()
        {
            if (IsKeyword(Current, "not"))
            {
                ScriptToken token = Current;
                _position++;
                return new UnaryExpression { Line = token.Line, Operator = "!", Operand = ParseNot() };
            }

            return ParseTernary();
        }

        private ScriptExpression ParseTernary()
        {
            ScriptExpression condition = ParseOr();

            if (IsOperator(Current, "?"))
            {
                ScriptToken token = Current;
                _position++;
                ScriptExpression whenTrue = ParseTernary();
                ExpectOperator(":");
                ScriptExpression whenFalse = ParseTernary();
                return new ConditionalExpression { Line = token.Line, Condition = condition, WhenTrue = whenTrue, WhenFalse = whenFalse };
            }

            return condition;
        }

        private ScriptExpression ParseOr()
        {
            ScriptExpression left = ParseAnd();
            while (IsOperator(Current, "||"))
            {
                ScriptToken token = Current;
                _position++;
                left = new BinaryExpression { Line = token.Line, Operator = "||", Left = left, Right = ParseAnd() };
            }
            return left;
        }

        private ScriptExpression ParseAnd()
        {
            ScriptExpression left = ParseEquality();
            while (IsOperator(Current, "&&"))
            {
                ScriptToken token = Current;
                _position++;
                left = new BinaryExpression { Line = token.Line, Operator = "&&", Left = left, Right = ParseEquality() };
            }
            return left;
        }

        private ScriptExpression ParseEquality()
        {
            ScriptExpression left = ParseComparison();
            while (IsOperator(Current, "==") || IsOperator(Current, "!="))
            {
                ScriptToken token = Current;
                _position++;
                left = new BinaryExpression { Line = token.Line, Operator = token.Value, Left = left, Right = ParseComparison() };
            }
            return left;
        }

        private ScriptExpression ParseComparison()
        {
            ScriptExpression left = ParseAdditive();
            while (IsOperator(Current, "<") || IsOperator(Current, ">") || IsOperator(Current, "<=") || IsOperator(Current, ">="))
            {
                ScriptToken token = Current;
                _position++;
                left = new BinaryExpression { Line = token.Line, Operator = token.Value, Left = left, Right = ParseAdditive() };
            }
            return left;
        }

        private ScriptExpression ParseAdditive()
        {
            ScriptExpression left = ParseMultiplicative();
            while (IsOperator(Current, "+") || IsOperator(Current, "-"))
            {
                ScriptToken token = Current;
                _position++;
                left = new BinaryExpression { Line = token.Line, Operator = token.Value, Left = left, Right = ParseMultiplicative() };
            }
            return left;
        }

        private ScriptExpression ParseMultiplicative()
        {
            ScriptExpression left = ParseUnary();
            while (IsOperator(Current, "*") || IsOperator(Current, "/") || IsOperator(Current, "%"))
            {
                ScriptToken token = Current;
                _position++;
                left = new BinaryExpression { Line = token.Line, Operator = token.Value, Left = left, Right = ParseUnary() };
            }
            return left;
        }

        private ScriptExpression ParseUnary()
        {
            ScriptToken token = Current;

            if (IsOperator(token, "!") || IsOperator(token, "-"))
            {
                _position++;
                return new UnaryExpression { Line = token.Line, Operator = token.Value, Operand = ParseUnary() };
            }
            if (IsOperator(token, "+"))
            {
                _position++;
                return ParseUnary();
            }

            return ParsePostfix();
        }

        private ScriptExpression ParsePostfix()
        {
            ScriptExpression expression = ParsePrimary();

            while (true)
            {
                ScriptToken token = Current;

                if (IsOperator(token, "."))
                {
                    _position++;
                    ScriptToken name = Expect(ScriptTokenType.Identifier, "a method name after '.'");
                    var call = new CallExpression { Line = name.Line, Target = expression, Name = name.Value };
                    call.Arguments = ParseOptionalArguments();
                    call.Block = ParseOptionalBlock();
                    expression = call;
                }
                else if (IsOperator(token, "["))
                {
                    _position++;
                    var index = new IndexExpression { Line = token.Line, Target = expression };
                    index.Arguments = ParseExpressionList("]");
                    expression = index;
                }
                else
                {
                    return expression;
                }
            }
        }

        private ScriptExpression ParsePrimary()
        {
            ScriptToken token = Current;

            switch (token.Type)
            {
                case ScriptTokenType.Integer:
                    _position++;
                    long integer = long.Parse(token.Value, NumberStyles.None, CultureInfo.InvariantCulture);
                    return new LiteralExpression
                    {
                        Line = token.Line,
                        Value = integer >= int.MinValue && integer <= int.MaxValue ? (object)(int)integer : integer
                    };

                case ScriptTokenType.Float:
                    _position++;
                    return new LiteralExpression { Line = token.Line, Value = double.Parse(token.Value, NumberStyles.Float, CultureInfo.InvariantCulture) };

                case ScriptTokenType.String:
                    _position++;
                    return new LiteralExpression { Line = token.Line, Value = token.Value };

                case ScriptTokenType.InterpolatedString:
                    _position++;
                    var interpolated = new InterpolatedStringExpression { Line = token.Line };
                    foreach (object part in token.Parts)
                    {
                        var source = part as InterpolationSource;
                        interpolated.Parts.Add(source == null ? part : ParseExpressionSource(source.Source, source.Line));
                    }
                    return interpolated;

                case ScriptTokenType.Identifier:
                    _position++;
                    switch (token.Value)
                    {
                        case "true":
                            return new LiteralExpression { Line = token.Line, Value = true };
                        case "false":
                            return new LiteralExpression { Line = token.Line, Value = false };
                        case "nil":
                            return new LiteralExpression { Line = token.Line, Value = null };
                    }
                    if (Keywords.Contains(token.Value))
                    {
                        throw Error(token, "unexpected '" + token.Value + "'");
                    }
                    if (IsOperator(Current, "("))
                    {
                        var call = new CallExpression { Line = token.Line, Name = token.Value };
                        call.Arguments = ParseOptionalArguments();
                        call.Block = ParseOptionalBlock();
                        return call;
                    }
                    return new VariableExpression { Line = token.Line, Name = token.Value };

                case ScriptTokenType.Operator:
                    if (token.Value == "(")
                    {
                        _position++;
                        ScriptExpression inner = ParseExpression();
                        ExpectOperator(")");
                        return inner;
                    }
                    if (token.Value == "[")
                    {
                        _position++;
                        return new ArrayExpression { Line = token.Line, Items = ParseExpressionList("]") };
                    }
                    break;
            }

            throw Error(token, token.Type == ScriptTokenType.End || token.Type == ScriptTokenType.OutputEnd
                ? "unexpected end of code"
                : "unexpected '" + token.Value + "'");
        }

        private List<ScriptExpression> ParseOptionalArguments()
        {
            if (!IsOperator(Current, "("))
            {
                return new List<ScriptExpression>();
            }

            _position++;
            return ParseExpressionList(")");
        }

        /// <summary>
        /// Comma-separated expressions up to the closing operator, which is consumed.
        /// </summary>
        private List<ScriptExpression> ParseExpressionList(string closing)
        {
            var items = new List<ScriptExpression>();

            if (IsOperator(Current, closing))
            {
                _position++;
                return items;
            }

            bool noDoBlock = _noDoBlock;
            _noDoBlock = false;
            while (true)
            {
                items.Add(ParseExpression());
                if (IsOperator(Current, ","))
                {
                    _position++;
                    continue;
                }
                ExpectOperator(closing);
                break;
            }
            _noDoBlock = noDoBlock;

            return items;
        }

        private BlockExpression ParseOptionalBlock()
        {
            ScriptToken token = Current;
            string terminator;

            if (!_noDoBlock && IsKeyword(token, "do"))
            {
                terminator = "end";
            }
            else if (IsOperator(token, "{"))
            {
                terminator = "}";
            }
            else
            {
                return null;
            }
            _position++;

            var block = new BlockExpression { Line = token.Line };
            if (IsOperator(Current, "|"))
            {
                _position++;
                while (true)
                {
                    ScriptToken parameter = Expect(ScriptTokenType.Identifier, "a block parameter");
                    block.Parameters.Add(parameter.Value);
                    if (IsOperator(Current, ","))
                    {
                        _position++;
                        continue;
                    }
                    ExpectOperator("|");
                    break;
                }
            }

            block.Body = ParseBody(terminator);
            if (terminator == "end")
            {
                ExpectKeyword("end", token);
            }
            else
            {
                ExpectOperator("}");
            }

            return block;
        }

        #endregion

        #region Token helpers

        private ScriptToken Current
        {
            get { return _tokens[_position]; }
        }

        private ScriptToken Peek(int offset)
        {
            int index = Math.Min(_position + offset, _tokens.Count - 1);
            return _tokens[index];
        }

        private static bool IsKeyword(ScriptToken token, string keyword)
        {
            return token.Type == ScriptTokenType.Identifier && token.Value == keyword;
        }

        private static bool IsOperator(ScriptToken token, string value)
        {
            return token.Type == ScriptTokenType.Operator && token.Value == value;
        }

        private void SkipKeyword(string keyword)
        {
            if (IsKeyword(Current, keyword))
            {
                _position++;
            }
        }

        private void ExpectKeyword(string keyword, ScriptToken opening)
        {
            if (!IsKeyword(Current, keyword))
            {
                string message = "'" + keyword + "' expected";
                if (opening != null)
                {
                    message += " (to close '" + opening.Value + "' of line " + opening.Line.ToString(CultureInfo.InvariantCulture) + ")";
                }
                throw Error(Current, message + DescribeFound(Current));
            }
            _position++;
        }

        private void ExpectOperator(string value)
        {
            if (!IsOperator(Current, value))
            {
                throw Error(Current, "'" + value + "' expected" + DescribeFound(Current));
            }
            _position++;
        }

        private ScriptToken Expect(ScriptTokenType type, string what)
        {
            ScriptToken token = Current;
            if (token.Type != type)
            {
                throw Error(token, (what ?? DescribeType(type)) + " expected" + DescribeFound(token));
            }
            _position++;
            return token;
        }

        private static string DescribeType(ScriptTokenType type)
        {
            switch (type)
            {
                case ScriptTokenType.End:
                    return "end of template";
                case ScriptTokenType.OutputEnd:
                    return "'%>'";
                case ScriptTokenType.Identifier:
                    return "a name";
                default:
                    return type.ToString();
            }
        }

        private static string DescribeFound(ScriptToken token)
        {
            switch (token.Type)
            {
                case ScriptTokenType.End:
                    return ", found the end of the template";
                case ScriptTokenType.Newline:
                    return ", found the end of the line";
                case ScriptTokenType.Text:
                    return ", found template text";
                case ScriptTokenType.OutputBegin:
                    return ", found '<%='";
                case ScriptTokenType.OutputEnd:
                    return ", found '%>'";
                default:
                    return ", found '" + token.Value + "'";
            }
        }

        private static ArgumentException Error(ScriptToken token, string message)
        {
            return new ArgumentException("Template line " + token.Line.ToString(CultureInfo.InvariantCulture) + ": " + message + ".");
        }

        #endregion
    }

    #region Tokens

    internal enum ScriptTokenType
    {
        Text,
        OutputBegin,
        OutputEnd,
        Newline,
        Identifier,
        Integer,
        Float,
        String,
        InterpolatedString,
        Operator,
        End
    }

    internal class ScriptToken
    {
        public ScriptTokenType Type;
        public string Value;
        public int Line;

        /// <summary>
        /// Parts of an interpolated string: literal strings and InterpolationSource items.
        /// </summary>
        public List<object> Parts;

        public ScriptToken(ScriptTokenType type, string value, int line)
        {
            Type = type;
            Value = value;
            Line = line;
        }
    }

    internal class InterpolationSource
    {
        public string Source;
        public int Line;
    }

    /// <summary>
    /// Splits a template into text and tags, and the code of the tags into tokens.
    /// </summary>
    internal static class ScriptLexer
    {
        private static readonly string[] TwoCharacterOperators = { "==", "!=", "<=", ">=", "&&", "||" };
        private const string OneCharacterOperators = "+-*/%<>!=()[]{},.|?:";

        public static List<ScriptToken> TokenizeTemplate(string template)
        {
            var tokens = new List<ScriptToken>();
            var text = new StringBuilder();
            int textLine = 1;
            int line = 1;
            int position = 0;

            while (position < template.Length)
            {
                int open = template.IndexOf("<%", position, StringComparison.Ordinal);
                if (open < 0)
                {
                    text.Append(template, position, template.Length - position);
                    break;
                }

                text.Append(template, position, open - position);
                line += CountLines(template, position, open);

                // "<%%" writes "<%".
                if (open + 2 < template.Length && template[open + 2] == '%')
                {
                    text.Append("<%");
                    position = open + 3;
                    continue;
                }

                FlushText(tokens, text, textLine);

                int start = open + 2;
                char kind = ' ';
                if (start < template.Length && (template[start] == '=' || template[start] == '#' || template[start] == '-'))
                {
                    kind = template[start];
                    start++;
                }

                int close = FindClose(template, start, kind == '#');
                if (close < 0)
                {
                    throw new ArgumentException("Template line " + line.ToString(CultureInfo.InvariantCulture) + ": '<%' is not closed by '%>'.");
                }

                string code = template.Substring(start, close - start);
                bool trimLineBreak = code.EndsWith("-", StringComparison.Ordinal);
                if (trimLineBreak)
                {
                    code = code.Substring(0, code.Length - 1);
                }

                switch (kind)
                {
                    case '=':
                        tokens.Add(new ScriptToken(ScriptTokenType.OutputBegin, "<%=", line));
                        Tokenize(code, line, tokens, true);
                        tokens.Add(new ScriptToken(ScriptTokenType.OutputEnd, "%>", line + CountLines(template, open, close)));
                        break;
                    case '#':
                        break;
                    default:
                        // A code tag is a statement boundary on both sides.
                        tokens.Add(new ScriptToken(ScriptTokenType.Newline, "<%", line));
                        Tokenize(code, line, tokens, false);
                        tokens.Add(new ScriptToken(ScriptTokenType.Newline, "%>", line + CountLines(template, open, close)));
                        break;
                }

                line += CountLines(template, open, close + 2);
                position = close + 2;

                if (trimLineBreak)
                {
                    if (position + 1 < template.Length && template[position] == '\r' && template[position + 1] == '\n')
                    {
                        position += 2;
                        line++;
                    }
                    else if (position < template.Length && template[position] == '\n')
                    {
                        position++;
                        line++;
                    }
                }

                textLine = line;
            }

            FlushText(tokens, text, textLine);
            tokens.Add(new ScriptToken(ScriptTokenType.End, string.Empty, line));

            return tokens;
        }

        public static List<ScriptToken> TokenizeCode(string code, int line)
        {
            var tokens = new List<ScriptToken>();
            Tokenize(code, line, tokens, true);
            tokens.Add(new ScriptToken(ScriptTokenType.End, string.Empty, line + CountLines(code, 0, code.Length)));
            return tokens;
        }

        private static void FlushText(List<ScriptToken> tokens, StringBuilder text, int line)
        {
            if (text.Length > 0)
            {
                tokens.Add(new ScriptToken(ScriptTokenType.Text, text.ToString(), line));
                text.Length = 0;
            }
        }

        private static int CountLines(string text, int from, int to)
        {
            int count = 0;
            for (int i = from; i < to && i < text.Length; i++)
            {
                if (text[i] == '\n')
                {
                    count++;
                }
            }
            return count;
        }

        /// <summary>
        /// Index of the "%>" that closes a tag, passing over "%>" inside string literals and
        /// stopping comments at the end of their line.
        /// </summary>
        private static int FindClose(string template, int start, bool isComment)
        {
            if (isComment)
            {
                return template.IndexOf("%>", start, StringComparison.Ordinal);
            }

            int i = start;
            while (i < template.Length - 1)
            {
                char c = template[i];
                if (c == '%' && template[i + 1] == '>')
                {
                    return i;
                }
                if (c == '"' || c == '\'')
                {
                    int end = i + 1;
                    while (end < template.Length && template[end] != c && template[end] != '\n')
                    {
                        end += template[end] == '\\' ? 2 : 1;
                    }
                    if (end < template.Length && template[end] == c)
                    {
                        i = end + 1;
                        continue;
                    }
                }
                else if (c == '#' && template[i + 1] != '{')
                {
                    while (i < template.Length - 1 && template[i] != '\n' && !(template[i] == '%' && template[i + 1] == '>'))
                    {
                        i++;
                    }
                    continue;
                }
                i++;
            }

            return -1;
        }

        /// <summary>
        /// Tokens of one piece of code. Line breaks separate statements, except inside
        /// parentheses and brackets and where newlines are ignored (output tags, #{}).
        /// </summary>
        private static void Tokenize(string code, int line, List<ScriptToken> tokens, bool ignoreNewlines)
        {
            int depth = 0;
            int i = 0;

            while (i < code.Length)
            {
                char c = code[i];

                if (c == '\n')
                {
                    if (!ignoreNewlines && depth == 0)
                    {
                        tokens.Add(new ScriptToken(ScriptTokenType.Newline, "\\n", line));
                    }
                    line++;
                    i++;
                    continue;
                }

                if (char.IsWhiteSpace(c))
                {
                    i++;
                    continue;
                }

                if (c == '\\' && i + 1 < code.Length && (code[i + 1] == '\n' || code[i + 1] == '\r'))
                {
                    // A backslash at the end of a line continues the statement.
                    i++;
                    while (i < code.Length && code[i] != '\n')
                    {
                        i++;
                    }
                    i++;
                    line++;
                    continue;
                }

                if (c == '#')
                {
                    while (i < code.Length && code[i] != '\n')
                    {
                        i++;
                    }
                    continue;
                }

                if (char.IsLetter(c) || c == '_')
                {
                    int start = i;
                    while (i < code.Length && (char.IsLetterOrDigit(code[i]) || code[i] == '_'))
                    {
                        i++;
                    }
                    // Ruby predicate and bang names: empty?, nil?, strip!
                    if (i < code.Length && (code[i] == '?' || code[i] == '!') && (i + 1 >= code.Length || code[i + 1] != '='))
                    {
                        i++;
                    }
                    tokens.Add(new ScriptToken(ScriptTokenType.Identifier, code.Substring(start, i - start), line));
                    continue;
                }

                if (char.IsDigit(c))
                {
                    int start = i;
                    bool isFloat = false;
                    while (i < code.Length && char.IsDigit(code[i]))
                    {
                        i++;
                    }
                    if (i + 1 < code.Length && code[i] == '.' && char.IsDigit(code[i + 1]))
                    {
                        isFloat = true;
                        i++;
                        while (i < code.Length && char.IsDigit(code[i]))
                        {
                            i++;
                        }
                    }
                    tokens.Add(new ScriptToken(isFloat ? ScriptTokenType.Float : ScriptTokenType.Integer, code.Substring(start, i - start), line));
                    continue;
                }

                if (c == '\'' || c == '"')
                {
                    int startLine = line;
                    tokens.Add(c == '\'' ? ReadSingleQuoted(code, ref i, ref line) : ReadDoubleQuoted(code, ref i, ref line));
                    tokens[tokens.Count - 1].Line = startLine;
                    continue;
                }

                if (c == ';')
                {
                    tokens.Add(new ScriptToken(ScriptTokenType.Newline, ";", line));
                    i++;
                    continue;
                }

                if (i + 1 < code.Length && Array.IndexOf(TwoCharacterOperators, code.Substring(i, 2)) >= 0)
                {
                    tokens.Add(new ScriptToken(ScriptTokenType.Operator, code.Substring(i, 2), line));
                    i += 2;
                    continue;
                }

                if (OneCharacterOperators.IndexOf(c) >= 0)
                {
                    if (c == '(' || c == '[')
                    {
                        depth++;
                    }
                    else if ((c == ')' || c == ']') && depth > 0)
                    {
                        depth--;
                    }
                    tokens.Add(new ScriptToken(ScriptTokenType.Operator, c.ToString(), line));
                    i++;
                    continue;
                }

                throw new ArgumentException("Template line " + line.ToString(CultureInfo.InvariantCulture) + ": unexpected character '" + c + "'.");
            }
        }

        private static ScriptToken ReadSingleQuoted(string code, ref int i, ref int line)
        {
            var value = new StringBuilder();
            int startLine = line;
            i++;

            while (i < code.Length && code[i] != '\'')
            {
                if (code[i] == '\\' && i + 1 < code.Length && (code[i + 1] == '\'' || code[i + 1] == '\\'))
                {
                    i++;
                }
                if (code[i] == '\n')
                {
                    line++;
                }
                value.Append(code[i]);
                i++;
            }

            if (i >= code.Length)
            {
                throw new ArgumentException("Template line " + startLine.ToString(CultureInfo.InvariantCulture) + ": string is not closed.");
            }
            i++;

            return new ScriptToken(ScriptTokenType.String, value.ToString(), startLine);
        }

        private static ScriptToken ReadDoubleQuoted(string code, ref int i, ref int line)
        {
            var parts = new List<object>();
            var value = new StringBuilder();
            int startLine = line;
            i++;

            while (i < code.Length && code[i] != '"')
            {
                char c = code[i];

                if (c == '\\' && i + 1 < code.Length)
                {
                    char escaped = code[i + 1];
                    switch (escaped)
                    {
                        case 'n':
                            value.Append('\n');
                            break;
                        case 't':
                            value.Append('\t');
                            break;
                        case 'r':
                            value.Append('\r');
                            break;
                        case '0':
                            value.Append('\0');
                            break;
                        default:
                            value.Append(escaped);
                            break;
                    }
                    i += 2;
                    continue;
                }

                if (c == '#' && i + 1 < code.Length && code[i + 1] == '{')
                {
                    int depth = 1;
                    int start = i + 2;
                    int end = start;
                    while (end < code.Length && depth > 0)
                    {
                        if (code[end] == '{')
                        {
                            depth++;
                        }
                        else if (code[end] == '}')
                        {
                            depth--;
                        }
                        if (depth > 0)
                        {
                            end++;
                        }
                    }
                    if (end >= code.Length)
                    {
                        throw new ArgumentException("Template line " + line.ToString(CultureInfo.InvariantCulture) + ": '#{' is not closed by '}'.");
                    }

                    if (value.Length > 0)
                    {
                        parts.Add(value.ToString());
                        value.Length = 0;
                    }
                    parts.Add(new InterpolationSource { Source = code.Substring(start, end - start), Line = line });
                    line += CountLines(code, start, end);
                    i = end + 1;
                    continue;
                }

                if (c == '\n')
                {
                    line++;
                }
                value.Append(c);
                i++;
            }

            if (i >= code.Length)
            {
                throw new ArgumentException("Template line " + startLine.ToString(CultureInfo.InvariantCulture) + ": string is not closed.");
            }
            i++;

            if (parts.Count == 0)
            {
                return new ScriptToken(ScriptTokenType.String, value.ToString(), startLine);
            }

            if (value.Length > 0)
            {
                parts.Add(value.ToString());
            }

            var token = new ScriptToken(ScriptTokenType.InterpolatedString, "\"...\"", startLine);
            token.Parts = parts;
            return token;
        }
    }

    #endregion

    #region Syntax tree

    /// <summary>
    /// A parsed template: what Parser.Parse returns and Processor runs.
    /// </summary>
    internal class TemplateProgram
    {
        public List<ScriptStatement> Statements;
    }

    internal abstract class ScriptNode
    {
        public int Line;
    }

    internal abstract class ScriptStatement : ScriptNode
    {
    }

    internal class TextStatement : ScriptStatement
    {
        public string Text;
    }

    internal class OutputStatement : ScriptStatement
    {
        public ScriptExpression Expression;
    }

    internal class ExpressionStatement : ScriptStatement
    {
        public ScriptExpression Expression;
    }

    internal class AssignmentStatement : ScriptStatement
    {
        public string Name;
        public ScriptExpression Value;
    }

    internal class IfBranch
    {
        public ScriptExpression Condition;
        public List<ScriptStatement> Body;
    }

    internal class IfStatement : ScriptStatement
    {
        public List<IfBranch> Branches = new List<IfBranch>();
        public List<ScriptStatement> Else;
    }

    internal class ForStatement : ScriptStatement
    {
        public string Variable;
        public ScriptExpression Source;
        public List<ScriptStatement> Body;
    }

    internal abstract class ScriptExpression : ScriptNode
    {
    }

    internal class LiteralExpression : ScriptExpression
    {
        public object Value;
    }

    internal class InterpolatedStringExpression : ScriptExpression
    {
        /// <summary>
        /// Literal strings and ScriptExpression items, in order.
        /// </summary>
        public List<object> Parts = new List<object>();
    }

    internal class ArrayExpression : ScriptExpression
    {
        public List<ScriptExpression> Items;
    }

    internal class VariableExpression : ScriptExpression
    {
        public string Name;
    }

    internal class CallExpression : ScriptExpression
    {
        /// <summary>
        /// Null for a call without a receiver, e.g. "name(1)".
        /// </summary>
        public ScriptExpression Target;
        public string Name;
        public List<ScriptExpression> Arguments;
        public BlockExpression Block;
    }

    internal class IndexExpression : ScriptExpression
    {
        public ScriptExpression Target;
        public List<ScriptExpression> Arguments;
    }

    internal class UnaryExpression : ScriptExpression
    {
        public string Operator;
        public ScriptExpression Operand;
    }

    internal class BinaryExpression : ScriptExpression
    {
        public string Operator;
        public ScriptExpression Left;
        public ScriptExpression Right;
    }

    internal class ConditionalExpression : ScriptExpression
    {
        public ScriptExpression Condition;
        public ScriptExpression WhenTrue;
        public ScriptExpression WhenFalse;
    }

    internal class BlockExpression : ScriptExpression
    {
        public List<string> Parameters = new List<string>();
        public List<ScriptStatement> Body;
    }

    #endregion
}
