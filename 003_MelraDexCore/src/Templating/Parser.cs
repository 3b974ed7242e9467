/*
 * Turns a template string into a tree of nodes. Parse scans for "<%" … "%>" pairs, keeps the text
 * between them as text nodes and hands each tag's code to ParseTag. ParseTag fills the shared
 * _tokens and _position fields through Tokenize, then the methods from ParseOr down to
 * ParsePrimary build Expression trees from them. A stack of open blocks decides which node list
 * gets the next nodes, so "else" and "end" switch or pop that list. _line is set before each tag
 * so that Error can name it, and because of these fields, calls on one instance must not overlap.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Text.RegularExpressions;

namespace MelraDex.Core.Templating
{
    /// <summary>
    /// A plain stand-in for the scripting engine that the templates were written for: it parses the
    /// forms that the project's own templates use and no more. "&lt;%= expression %&gt;" writes a
    /// value, "&lt;% statement %&gt;" runs one statement, "-%&gt;" drops the line break after the tag.
    /// A statement is "name = expression", "if expression", "unless expression", "else", "end",
    /// "expression.each do |name|" (closed by "end") or an expression. An expression is a string
    /// ("..." or '...'), an integer, true, false, nil, a variable, a member path with method calls
    /// ("context.ArticleDetail.AuthorName(0)", arguments being expressions), "(...)", and the
    /// operators ==, !=, !, &amp;&amp; and ||. A template that breaks these rules throws an
    /// ArgumentException naming the line. Processor runs what this returns.
    /// </summary>
    public class Parser
    {
        /// <summary>
        /// \G anchors each match at the index Tokenize passes in, so tokens must follow one another
        /// with only whitespace between; the first unmatched character ends the loop. Two-character
        /// operators come before single ones, so "a == b" gives a, ==, b and not two "=". String
        /// tokens keep their quotes.
        /// </summary>
        private static readonly Regex TokenPattern = new Regex(
            @"\G\s*(""(?:[^""\\]|\\.)*""|'(?:[^'\\]|\\.)*'|\d+|[A-Za-z_]\w*|==|!=|&&|\|\||[!.(),=|])");

        /// <summary>
        /// Rebuilt for every tag; _position is the cursor that the expression methods advance
        /// through it.
        /// </summary>
        private List<string> _tokens;
        private int _position;
        /// <summary>
        /// One-based line of the current tag's "&lt;%", or of the innermost unclosed block when the
        /// end is reached.
        /// </summary>
        private int _line;

        /// <summary>
        /// Parses a template into the program that Processor runs.
        /// </summary>
        public object Parse(string script)
        {
            script = script ?? string.Empty;
            var program = new TemplateProgram();
            var open = new Stack<BlockNode>();
            // The list that receives new nodes: the top-level list, or the body or else list of
            // the innermost open block.
            List<TemplateNode> current = program.Nodes;
            int position = 0;

            while (position < script.Length)
            {
                // No further "<%" means the rest of the script is plain text.
                int start = script.IndexOf("<%", position, StringComparison.Ordinal);
                if (start < 0)
                {
                    start = script.Length;
                }
                if (start > position)
                {
                    // Text is kept exactly, including any line break not removed by "-%>".
                    current.Add(new TextNode { Text = script.Substring(position, start - position) });
                }
                if (start == script.Length)
                {
                    break;
                }

                // LineOf counts from the start of the script for every tag.
                _line = LineOf(script, start);
                // The search starts after "<%", so in "<%>" the "%" of the opener is not taken as
                // the closer.
                int close = script.IndexOf("%>", start + 2, StringComparison.Ordinal);
                if (close < 0)
                {
                    throw Error("'<%' is not closed by '%>'");
                }

                string code = script.Substring(start + 2, close - start - 2);
                position = close + 2;
                // Only the single line break right after "%>" is dropped: "<% end -%>\r\n" skips
                // both characters, but a space before the break keeps it.
                if (code.EndsWith("-", StringComparison.Ordinal))
                {
                    code = code.Substring(0, code.Length - 1);
                    // Near the end of the script fewer than two characters are compared, the
                    // strings differ, and the "\n" check runs instead.
                    if (string.CompareOrdinal(script, position, "\r\n", 0, 2) == 0)
                    {
                        position += 2;
                    }
                    else if (position < script.Length && script[position] == '\n')
                    {
                        position++;
                    }
                }

                // A null result means nodes go back to the template's own list.
                current = ParseTag(code, current, open) ?? program.Nodes;
            }

            // The innermost unclosed block is reported, at the line where it opened.
            if (open.Count > 0)
            {
                _line = open.Peek().Line;
                throw Error("'" + open.Peek().Keyword + "' is not closed by 'end'");
            }

            return program;
        }

        /// <summary>
        /// Adds the tag's node to the current list; returns the list that the next nodes go to, null
        /// for the template's own list.
        /// </summary>
        private List<TemplateNode> ParseTag(string code, List<TemplateNode> current, Stack<BlockNode> open)
        {
            // The "=" must follow "<%" directly: "<% = x %>" is not output; its first token "="
            // reaches ParsePrimary and throws "unexpected '='".
            bool isOutput = code.StartsWith("=", StringComparison.Ordinal);
            Tokenize(isOutput ? code.Substring(1) : code);

            if (isOutput)
            {
                current.Add(new OutputNode { Value = ParseWhole() });
                return current;
            }
            // A tag holding only whitespace adds nothing.
            if (_tokens.Count == 0)
            {
                return current;
            }

            string first = _tokens[0];
            int count = _tokens.Count;

            if (first == "if" || first == "unless")
            {
                // Skips the keyword, so the condition is every remaining token.
                _position = 1;
                var block = new IfNode { Keyword = first, Line = _line, Condition = ParseWhole() };
                current.Add(block);
                open.Push(block);
                return block.Body;
            }
            if (first == "else" || first == "end")
            {
                // "else" and "end" must stand alone in their tag.
                if (count > 1)
                {
                    throw Error("unexpected '" + _tokens[1] + "' after '" + first + "'");
                }
                // "else" is refused when the innermost open block is an each, even inside an if.
                if (open.Count == 0 || (first == "else" && !(open.Peek() is IfNode)))
                {
                    throw Error("'" + first + "' without 'if'");
                }
                if (first == "end")
                {
                    open.Pop();
                    // Nodes go back to the enclosing block's Current list, which is its else list
                    // if the closed block sat there.
                    return open.Count > 0 ? open.Peek().Current : null;
                }
                var conditional = (IfNode)open.Peek();
                if (conditional.Else != null)
                {
                    throw Error("second 'else'");
                }
                // Setting Else also turns IfNode.Current to the else list.
                conditional.Else = new List<TemplateNode>();
                return conditional.Else;
            }
            // The loop is recognised by its last six tokens, so the source is everything before
            // them. "items.each do |item|" gives seven tokens; variable "item", leaving [items],
            // parsed from _position 0 as the variable items.
            if (count >= 6 && _tokens[count - 6] == "." && _tokens[count - 5] == "each" && _tokens[count - 4] == "do"
                && _tokens[count - 3] == "|" && IsName(_tokens[count - 2]) && _tokens[count - 1] == "|")
            {
                string variable = _tokens[count - 2];
                _tokens.RemoveRange(count - 6, 6);
                var loop = new EachNode { Keyword = "each", Line = _line, Variable = variable, Source = ParseWhole() };
                current.Add(loop);
                open.Push(loop);
                return loop.Body;
            }
            // "a == b" does not match, because "==" is one token.
            if (count >= 2 && _tokens[1] == "=" && IsName(first))
            {
                _position = 2;
                current.Add(new AssignNode { Name = first, Value = ParseWhole() });
                return current;
            }

            // Any other statement is evaluated and its value thrown away, as for a method call run
            // for its effect.
            current.Add(new OutputNode { Value = ParseWhole(), Discard = true });
            return current;
        }

        #region Expressions

        private void Tokenize(string code)
        {
            _tokens = new List<string>();
            _position = 0;
            int index = 0;
            Match match;

            while ((match = TokenPattern.Match(code, index)).Success)
            {
                // Group 1 drops the leading whitespace that the match consumed.
                _tokens.Add(match.Groups[1].Value);
                index += match.Length;
            }

            // Leftover text is an error: "a + b" stops at "+" and throws "unexpected '+ b'".
            if (code.Substring(index).Trim().Length > 0)
            {
                throw Error("unexpected '" + code.Substring(index).Trim() + "'");
            }
        }

        /// <summary>
        /// Parses the tokens from the current position to the end as one expression.
        /// </summary>
        private Expression ParseWhole()
        {
            Expression expression = ParseOr();
            if (_position < _tokens.Count)
            {
                // Tokens left over, as in "a b", are an error.
                throw Error("unexpected '" + _tokens[_position] + "'");
            }
            return expression;
        }

        /// <summary>
        /// Precedence from lowest: ||, &amp;&amp;, one comparison, then ! and member access. Both
        /// loops fold to the left: "a || b || c" is (a || b) || c.
        /// </summary>
        private Expression ParseOr()
        {
            Expression left = ParseAnd();
            while (Accept("||"))
            {
                left = new Expression { Kind = "||", Left = left, Right = ParseAnd() };
            }
            return left;
        }

        private Expression ParseAnd()
        {
            Expression left = ParseComparison();
            while (Accept("&&"))
            {
                left = new Expression { Kind = "&&", Left = left, Right = ParseComparison() };
            }
            return left;
        }

        private Expression ParseComparison()
        {
            Expression left = ParseUnary();
            string op = Peek();
            // No chaining: in "a == b == c" the second "==" is left over and ParseWhole throws.
            if (op == "==" || op == "!=")
            {
                _position++;
                left = new Expression { Kind = op, Left = left, Right = ParseUnary() };
            }
            return left;
        }

        private Expression ParseUnary()
        {
            // "!" applies to the whole member chain after it: "!a.b" is !(a.b).
            if (Accept("!"))
            {
                return new Expression { Kind = "!", Left = ParseUnary() };
            }

            Expression expression = ParsePrimary();
            while (Accept("."))
            {
                string name = Next("a member name");
                if (!IsName(name))
                {
                    throw Error("'" + name + "' is not a member name");
                }
                // Arguments stay null without parentheses and become an empty list for "()", so
                // the two remain distinguishable.
                expression = new Expression { Kind = "member", Name = name, Left = expression, Arguments = ParseArguments() };
            }
            return expression;
        }

        private Expression ParsePrimary()
        {
            string token = Next("an expression");

            if (token == "(")
            {
                // ParseOr and not ParseWhole, so the ")" is still there for Expect.
                Expression inner = ParseOr();
                Expect(")");
                return inner;
            }
            if (token[0] == '"' || token[0] == '\'')
            {
                // Each backslash is replaced by the character after it: 'it\'s' gives it's, and
                // "\n" gives the letter n.
                return Literal(Regex.Replace(token.Substring(1, token.Length - 2), @"\\(.)", "$1"));
            }
            if (char.IsDigit(token[0]))
            {
                // The token is all digits; a run too long for an int makes int.Parse throw
                // OverflowException rather than ArgumentException.
                return Literal(int.Parse(token, CultureInfo.InvariantCulture));
            }
            switch (token)
            {
                case "true": return Literal(true);
                case "false": return Literal(false);
                case "nil": return Literal(null);
            }
            // Reached by tokens such as ")", ",", "|", "=" or a keyword like "end".
            if (!IsName(token))
            {
                throw Error("unexpected '" + token + "'");
            }
            return new Expression { Kind = "variable", Name = token };
        }

        /// <summary>
        /// The arguments in parentheses after a member name, or null when there are none.
        /// </summary>
        private List<Expression> ParseArguments()
        {
            if (!Accept("("))
            {
                return null;
            }

            var arguments = new List<Expression>();
            if (!Accept(")"))
            {
                do
                {
                    // Each argument is a full expression, so "f(a == b, !c)" is accepted.
                    arguments.Add(ParseOr());
                }
                while (Accept(","));
                Expect(")");
            }
            return arguments;
        }

        private static Expression Literal(object value)
        {
            return new Expression { Kind = "literal", Value = value };
        }

        private static bool IsName(string token)
        {
            // Tokens are never empty, so token[0] exists. "each" is not in the list and so works
            // as a name.
            return (char.IsLetter(token[0]) || token[0] == '_')
                && Array.IndexOf(new[] { "if", "unless", "else", "end", "do", "true", "false", "nil" }, token) < 0;
        }

        private string Peek()
        {
            // Null at the end, so Accept simply fails there.
            return _position < _tokens.Count ? _tokens[_position] : null;
        }

        private bool Accept(string token)
        {
            if (Peek() == token)
            {
                _position++;
                return true;
            }
            return false;
        }

        private string Next(string expected)
        {
            if (_position >= _tokens.Count)
            {
                // For "<%= %>" this gives "Template line N: an expression is missing."
                throw Error(expected + " is missing");
            }
            return _tokens[_position++];
        }

        private void Expect(string token)
        {
            if (!Accept(token))
            {
                throw Error("'" + token + "' expected");
            }
        }

        #endregion

        private static int LineOf(string script, int index)
        {
            int line = 1;
            for (int i = 0; i < index; i++)
            {
                if (script[i] == '\n')
                {
                    line++;
                }
            }
            return line;
        }

        private ArgumentException Error(string message)
        {
            // Returns the exception instead of throwing it, so callers write "throw Error(...)".
            return new ArgumentException("Template line " + _line.ToString(CultureInfo.InvariantCulture) + ": " + message + ".");
        }
    }

    #region Parsed template

    internal class TemplateProgram
    {
        public List<TemplateNode> Nodes = new List<TemplateNode>();
    }

    internal abstract class TemplateNode
    {
    }

    internal class TextNode : TemplateNode
    {
        public string Text;
    }

    /// <summary>
    /// "&lt;%= value %&gt;", or a bare expression of "&lt;% %&gt;" when Discard is set.
    /// </summary>
    internal class OutputNode : TemplateNode
    {
        public Expression Value;
        /// <summary>
        /// Set for statements like "&lt;% x.Run() %&gt;", whose value is not written.
        /// </summary>
        public bool Discard;
    }

    internal class AssignNode : TemplateNode
    {
        public string Name;
        public Expression Value;
    }

    internal abstract class BlockNode : TemplateNode
    {
        public string Keyword;
        public int Line;
        /// <summary>
        /// For an if, the branch taken when the condition holds.
        /// </summary>
        public List<TemplateNode> Body = new List<TemplateNode>();

        /// <summary>
        /// The list that nodes go to until the block's next tag.
        /// </summary>
        public virtual List<TemplateNode> Current
        {
            get { return Body; }
        }
    }

    /// <summary>
    /// "if" or "unless" (Keyword), with an optional "else".
    /// </summary>
    internal class IfNode : BlockNode
    {
        public Expression Condition;
        /// <summary>
        /// Null until an "else" tag is seen, which tells "no else" from an empty one.
        /// </summary>
        public List<TemplateNode> Else;

        public override List<TemplateNode> Current
        {
            get { return Else ?? Body; }
        }
    }

    internal class EachNode : BlockNode
    {
        public Expression Source;
        public string Variable;
    }

    /// <summary>
    /// Kind is "literal" (Value), "variable" (Name), "member" (Left.Name, with Arguments when
    /// written with parentheses), "!" (Left), or "==", "!=", "&amp;&amp;", "||" (Left, Right).
    /// </summary>
    internal class Expression
    {
        public string Kind;
        public object Value;
        public string Name;
        public Expression Left;
        public Expression Right;
        public List<Expression> Arguments;
    }

    #endregion
}
