using System;
using System.Collections;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Reflection;
using System.Text;

namespace MelraDex.Core.Templating
{
    /// <summary>
    /// Runs a scripting template (see Parser for the language) against a context and returns the
    /// text it writes. Each entry of the context is a variable of the template under its key, e.g.
    /// "context", "siteDetail" or "util". Members of the .NET objects are reached by their own
    /// names or the Ruby forms of them ("article.date_published" reaches DatePublished,
    /// "active?" reaches IsActive), and collections, strings and numbers answer the common Ruby
    /// methods (each, each_with_index, map, select, length, first, last, empty?, join, upcase,
    /// downcase, strip, include?, to_s, to_i, times...). Any failure, a syntax error included,
    /// is thrown as a TemplateProcessException naming the template line.
    /// </summary>
    public class Processor
    {
        public string Process(string template, Hashtable context)
        {
            TemplateProgram program;
            try
            {
                program = (TemplateProgram)new Parser().Parse(template);
            }
            catch (ArgumentException ex)
            {
                throw new TemplateProcessException(ex.Message, ex);
            }

            var output = new StringBuilder();
            var interpreter = new ScriptInterpreter(output);
            try
            {
                interpreter.Execute(program.Statements, new ScriptScope(context ?? new Hashtable()));
            }
            catch (TemplateProcessException)
            {
                throw;
            }
            catch (Exception ex)
            {
                throw new TemplateProcessException("Template line " + interpreter.CurrentLine.ToString(CultureInfo.InvariantCulture) + ": " + ex.Message, ex);
            }

            return output.ToString();
        }
    }

    /// <summary>
    /// Local variables of a template, a block or a loop, falling back to the context.
    /// </summary>
    internal class ScriptScope
    {
        private readonly Dictionary<string, object> _variables = new Dictionary<string, object>(StringComparer.Ordinal);
        private readonly ScriptScope _parent;
        private readonly Hashtable _context;

        public ScriptScope(Hashtable context)
        {
            _context = context;
        }

        public ScriptScope(ScriptScope parent)
        {
            _parent = parent;
        }

        public bool TryGet(string name, out object value)
        {
            for (ScriptScope scope = this; scope != null; scope = scope._parent)
            {
                if (scope._variables.TryGetValue(name, out value))
                {
                    return true;
                }

                if (scope._context != null)
                {
                    if (scope._context.ContainsKey(name))
                    {
                        value = scope._context[name];
                        return true;
                    }

                    foreach (DictionaryEntry entry in scope._context)
                    {
                        var key = entry.Key as string;
                        if (key != null && string.Equals(key, name, StringComparison.OrdinalIgnoreCase))
                        {
                            value = entry.Value;
                            return true;
                        }
                    }
                }
            }

            value = null;
            return false;
        }

        /// <summary>
        /// Assigns the variable where it already lives, else here. The context itself is never
        /// changed.
        /// </summary>
        public void Set(string name, object value)
        {
            for (ScriptScope scope = this; scope != null; scope = scope._parent)
            {
                if (scope._variables.ContainsKey(name))
                {
                    scope._variables[name] = value;
                    return;
                }
            }

            _variables[name] = value;
        }

        public void Define(string name, object value)
        {
            _variables[name] = value;
        }
    }

    /// <summary>
    /// Walks the syntax tree of a template, writing to one output.
    /// </summary>
    internal class ScriptInterpreter
    {
        private readonly StringBuilder _output;

        public ScriptInterpreter(StringBuilder output)
        {
            _output = output;
        }

        /// <summary>
        /// Line of the statement or expression being run, for error messages.
        /// </summary>
        public int CurrentLine { get; private set; }

        #region Statements

        /// <summary>
        /// Runs the statements; returns the value of the last one (a block's value).
        /// </summary>
        public object Execute(List<ScriptStatement> statements, ScriptScope scope)
        {
            object last = null;

            foreach (ScriptStatement statement in statements)
            {
                CurrentLine = statement.Line;

                switch (statement)
                {
                    case TextStatement text:
                        _output.Append(text.Text);
                        last = null;
                        break;

                    case OutputStatement output:
                        last = Evaluate(output.Expression, scope);
                        _output.Append(ScriptRuntime.ToDisplayString(last));
                        break;

                    case ExpressionStatement expression:
                        last = Evaluate(expression.Expression, scope);
                        break;

                    case AssignmentStatement assignment:
                        last = Evaluate(assignment.Value, scope);
                        scope.Set(assignment.Name, last);
                        break;

                    case IfStatement conditional:
                        last = ExecuteIf(conditional, scope);
                        break;

                    case ForStatement loop:
                        object source = Evaluate(loop.Source, scope);
                        foreach (object item in ScriptRuntime.AsEnumerable(source, "for"))
                        {
                            scope.Set(loop.Variable, item);
                            Execute(loop.Body, scope);
                        }
                        last = source;
                        break;
                }
            }

            return last;
        }

        private object ExecuteIf(IfStatement conditional, ScriptScope scope)
        {
            foreach (IfBranch branch in conditional.Branches)
            {
                CurrentLine = branch.Condition.Line;
                if (ScriptRuntime.IsTrue(Evaluate(branch.Condition, scope)))
                {
                    return Execute(branch.Body, scope);
                }
            }

            return conditional.Else != null ? Execute(conditional.Else, scope) : null;
        }

        #endregion

        #region Expressions

        public object Evaluate(ScriptExpression expression, ScriptScope scope)
        {
            CurrentLine = expression.Line;

            switch (expression)
            {
                case LiteralExpression literal:
                    return literal.Value;

                case InterpolatedStringExpression interpolated:
                    var text = new StringBuilder();
                    foreach (object part in interpolated.Parts)
                    {
                        var partExpression = part as ScriptExpression;
                        text.Append(partExpression == null ? (string)part : ScriptRuntime.ToDisplayString(Evaluate(partExpression, scope)));
                    }
                    return text.ToString();

                case ArrayExpression array:
                    return array.Items.Select(item => Evaluate(item, scope)).ToList();

                case VariableExpression variable:
                    object value;
                    if (!scope.TryGet(variable.Name, out value))
                    {
                        throw new InvalidOperationException("undefined local variable or method '" + variable.Name + "'");
                    }
                    return value;

                case CallExpression call:
                    return EvaluateCall(call, scope);

                case IndexExpression index:
                    object target = Evaluate(index.Target, scope);
                    List<object> keys = index.Arguments.Select(argument => Evaluate(argument, scope)).ToList();
                    CurrentLine = index.Line;
                    return ScriptRuntime.GetIndex(target, keys);

                case UnaryExpression unary:
                    object operand = Evaluate(unary.Operand, scope);
                    CurrentLine = unary.Line;
                    return unary.Operator == "!" ? !ScriptRuntime.IsTrue(operand) : ScriptRuntime.Negate(operand);

                case BinaryExpression binary:
                    return EvaluateBinary(binary, scope);

                case ConditionalExpression conditional:
                    return ScriptRuntime.IsTrue(Evaluate(conditional.Condition, scope))
                        ? Evaluate(conditional.WhenTrue, scope)
                        : Evaluate(conditional.WhenFalse, scope);
            }

            throw new InvalidOperationException("cannot evaluate " + expression.GetType().Name);
        }

        private object EvaluateBinary(BinaryExpression binary, ScriptScope scope)
        {
            object left = Evaluate(binary.Left, scope);

            // Ruby's && and || give back an operand, not a bool.
            if (binary.Operator == "&&")
            {
                return ScriptRuntime.IsTrue(left) ? Evaluate(binary.Right, scope) : left;
            }
            if (binary.Operator == "||")
            {
                return ScriptRuntime.IsTrue(left) ? left : Evaluate(binary.Right, scope);
            }

            object right = Evaluate(binary.Right, scope);
            CurrentLine = binary.Line;

            switch (binary.Operator)
            {
                case "==":
                    return ScriptRuntime.AreEqual(left, right);
                case "!=":
                    return !ScriptRuntime.AreEqual(left, right);
                case "<":
                    return ScriptRuntime.Compare(left, right) < 0;
                case ">":
                    return ScriptRuntime.Compare(left, right) > 0;
                case "<=":
                    return ScriptRuntime.Compare(left, right) <= 0;
                case ">=":
                    return ScriptRuntime.Compare(left, right) >= 0;
                default:
                    return ScriptRuntime.Arithmetic(binary.Operator, left, right);
            }
        }

        private object EvaluateCall(CallExpression call, ScriptScope scope)
        {
            if (call.Target == null)
            {
                throw new InvalidOperationException("undefined method '" + call.Name + "'");
            }

            object target = Evaluate(call.Target, scope);
            List<object> arguments = call.Arguments.Select(argument => Evaluate(argument, scope)).ToList();
            CurrentLine = call.Line;

            object result;
            if (TryBuiltIn(target, call.Name, arguments, call.Block, scope, out result))
            {
                return result;
            }

            if (call.Block != null)
            {
                throw new InvalidOperationException("'" + call.Name + "' takes no block");
            }

            return ScriptRuntime.InvokeMember(target, call.Name, arguments);
        }

        private object CallBlock(BlockExpression block, ScriptScope scope, params object[] values)
        {
            var blockScope = new ScriptScope(scope);
            for (int i = 0; i < block.Parameters.Count; i++)
            {
                blockScope.Define(block.Parameters[i], i < values.Length ? values[i] : null);
            }

            int line = CurrentLine;
            object result = Execute(block.Body, blockScope);
            CurrentLine = line;

            return result;
        }

        /// <summary>
        /// The Ruby methods of nil, strings, numbers and collections.
        /// </summary>
        private bool TryBuiltIn(object target, string name, List<object> arguments, BlockExpression block, ScriptScope scope, out object result)
        {
            result = null;

            if (name == "nil?" && arguments.Count == 0)
            {
                result = target == null;
                return true;
            }
            if (name == "to_s" && arguments.Count == 0)
            {
                result = ScriptRuntime.ToDisplayString(target);
                return true;
            }

            if (target == null)
            {
                switch (name)
                {
                    case "to_i":
                        result = 0;
                        return true;
                    case "to_a":
                        result = new List<object>();
                        return true;
                }
                throw new InvalidOperationException("undefined method '" + name + "' for nil");
            }

            var text = target as string;
            if (text != null)
            {
                return TryStringBuiltIn(text, name, arguments, out result);
            }

            if (ScriptRuntime.IsNumber(target))
            {
                switch (name)
                {
                    case "to_i":
                        result = ScriptRuntime.Narrow(Convert.ToInt64(Math.Truncate(Convert.ToDouble(target, CultureInfo.InvariantCulture))));
                        return true;
                    case "to_f":
                        result = Convert.ToDouble(target, CultureInfo.InvariantCulture);
                        return true;
                    case "zero?":
                        result = ScriptRuntime.AreEqual(target, 0);
                        return true;
                    case "abs":
                        result = ScriptRuntime.Compare(target, 0) < 0 ? ScriptRuntime.Negate(target) : target;
                        return true;
                    case "round":
                        int digits = arguments.Count > 0 ? Convert.ToInt32(arguments[0], CultureInfo.InvariantCulture) : 0;
                        object rounded = target is decimal
                            ? (object)Math.Round((decimal)target, digits, MidpointRounding.AwayFromZero)
                            : Math.Round(Convert.ToDouble(target, CultureInfo.InvariantCulture), digits, MidpointRounding.AwayFromZero);
                        result = digits == 0 ? ScriptRuntime.Narrow(Convert.ToInt64(rounded, CultureInfo.InvariantCulture)) : rounded;
                        return true;
                    case "times":
                        if (block == null)
                        {
                            break;
                        }
                        long count = Convert.ToInt64(target, CultureInfo.InvariantCulture);
                        for (long i = 0; i < count; i++)
                        {
                            CallBlock(block, scope, ScriptRuntime.Narrow(i));
                        }
                        result = target;
                        return true;
                }
                return false;
            }

            var enumerable = target as IEnumerable;
            if (enumerable != null && !(target is IDictionary))
            {
                return TryEnumerableBuiltIn(target, enumerable, name, arguments, block, scope, out result);
            }

            if (target is IDictionary && block != null && name == "each")
            {
                foreach (DictionaryEntry entry in (IDictionary)target)
                {
                    CallBlock(block, scope, entry.Key, entry.Value);
                }
                result = target;
                return true;
            }

            return false;
        }

        private static bool TryStringBuiltIn(string text, string name, List<object> arguments, out object result)
        {
            result = null;

            switch (name)
            {
                case "length":
                case "size":
                    result = text.Length;
                    return true;
                case "upcase":
                    result = text.ToUpperInvariant();
                    return true;
                case "downcase":
                    result = text.ToLowerInvariant();
                    return true;
                case "capitalize":
                    result = text.Length == 0 ? text : text.Substring(0, 1).ToUpperInvariant() + text.Substring(1).ToLowerInvariant();
                    return true;
                case "strip":
                    result = text.Trim();
                    return true;
                case "empty?":
                    result = text.Length == 0;
                    return true;
                case "reverse":
                    char[] characters = text.ToCharArray();
                    Array.Reverse(characters);
                    result = new string(characters);
                    return true;
                case "to_i":
                    long integer;
                    string digits = new string(text.Trim().TakeWhile((c, i) => char.IsDigit(c) || (i == 0 && (c == '-' || c == '+'))).ToArray());
                    result = ScriptRuntime.Narrow(long.TryParse(digits, NumberStyles.AllowLeadingSign, CultureInfo.InvariantCulture, out integer) ? integer : 0);
                    return true;
                case "to_f":
                    double number;
                    result = double.TryParse(text.Trim(), NumberStyles.Float, CultureInfo.InvariantCulture, out number) ? number : 0.0;
                    return true;
                case "include?":
                    if (arguments.Count == 1)
                    {
                        result = text.IndexOf(ScriptRuntime.ToDisplayString(arguments[0]), StringComparison.Ordinal) >= 0;
                        return true;
                    }
                    break;
                case "start_with?":
                    if (arguments.Count == 1)
                    {
                        result = text.StartsWith(ScriptRuntime.ToDisplayString(arguments[0]), StringComparison.Ordinal);
                        return true;
                    }
                    break;
                case "end_with?":
                    if (arguments.Count == 1)
                    {
                        result = text.EndsWith(ScriptRuntime.ToDisplayString(arguments[0]), StringComparison.Ordinal);
                        return true;
                    }
                    break;
                case "split":
                    string separator = arguments.Count > 0 ? ScriptRuntime.ToDisplayString(arguments[0]) : null;
                    result = (separator == null
                        ? text.Split((char[])null, StringSplitOptions.RemoveEmptyEntries)
                        : text.Split(new[] { separator }, StringSplitOptions.None)).Cast<object>().ToList();
                    return true;
            }

            return false;
        }

        private bool TryEnumerableBuiltIn(object target, IEnumerable enumerable, string name, List<object> arguments, BlockExpression block, ScriptScope scope, out object result)
        {
            result = null;

            switch (name)
            {
                case "each":
                    if (block == null)
                    {
                        break;
                    }
                    foreach (object item in enumerable.Cast<object>().ToList())
                    {
                        CallBlock(block, scope, item);
                    }
                    result = target;
                    return true;

                case "each_with_index":
                    if (block == null)
                    {
                        break;
                    }
                    int index = 0;
                    foreach (object item in enumerable.Cast<object>().ToList())
                    {
                        CallBlock(block, scope, item, index++);
                    }
                    result = target;
                    return true;

                case "map":
                case "collect":
                    if (block == null)
                    {
                        break;
                    }
                    result = enumerable.Cast<object>().ToList().Select(item => CallBlock(block, scope, item)).ToList();
                    return true;

                case "select":
                    if (block == null)
                    {
                        break;
                    }
                    result = enumerable.Cast<object>().ToList().Where(item => ScriptRuntime.IsTrue(CallBlock(block, scope, item))).ToList();
                    return true;

                case "length":
                case "size":
                case "count":
                    if (arguments.Count == 0 && block == null)
                    {
                        var collection = enumerable as ICollection;
                        result = collection != null ? collection.Count : enumerable.Cast<object>().Count();
                        return true;
                    }
                    break;

                case "first":
                    if (arguments.Count == 0)
                    {
                        result = enumerable.Cast<object>().FirstOrDefault();
                        return true;
                    }
                    result = enumerable.Cast<object>().Take(Convert.ToInt32(arguments[0], CultureInfo.InvariantCulture)).ToList();
                    return true;

                case "last":
                    if (arguments.Count == 0)
                    {
                        result = enumerable.Cast<object>().LastOrDefault();
                        return true;
                    }
                    List<object> all = enumerable.Cast<object>().ToList();
                    int take = Math.Min(Convert.ToInt32(arguments[0], CultureInfo.InvariantCulture), all.Count);
                    result = all.Skip(all.Count - take).ToList();
                    return true;

                case "empty?":
                    result = !enumerable.Cast<object>().Any();
                    return true;

                case "any?":
                    result = block == null
                        ? enumerable.Cast<object>().Any(ScriptRuntime.IsTrue)
                        : enumerable.Cast<object>().ToList().Any(item => ScriptRuntime.IsTrue(CallBlock(block, scope, item)));
                    return true;

                case "include?":
                    if (arguments.Count == 1)
                    {
                        result = enumerable.Cast<object>().Any(item => ScriptRuntime.AreEqual(item, arguments[0]));
                        return true;
                    }
                    break;

                case "join":
                    string separator = arguments.Count > 0 ? ScriptRuntime.ToDisplayString(arguments[0]) : string.Empty;
                    result = string.Join(separator, enumerable.Cast<object>().Select(ScriptRuntime.ToDisplayString));
                    return true;

                case "to_a":
                    result = enumerable.Cast<object>().ToList();
                    return true;
            }

            return false;
        }

        #endregion
    }

    /// <summary>
    /// Values, operators and .NET member access for templates.
    /// </summary>
    internal static class ScriptRuntime
    {
        /// <summary>
        /// Ruby truth: only nil and false are false.
        /// </summary>
        public static bool IsTrue(object value)
        {
            if (value == null)
            {
                return false;
            }

            return !(value is bool) || (bool)value;
        }

        public static string ToDisplayString(object value)
        {
            if (value == null)
            {
                return string.Empty;
            }
            if (value is bool)
            {
                return (bool)value ? "true" : "false";
            }

            var formattable = value as IFormattable;
            return formattable != null ? formattable.ToString(null, CultureInfo.InvariantCulture) : value.ToString();
        }

        public static IEnumerable AsEnumerable(object value, string context)
        {
            var enumerable = value as IEnumerable;
            if (enumerable == null || value is string)
            {
                throw new InvalidOperationException("'" + context + "' needs a collection, not " + DescribeType(value));
            }

            return enumerable.Cast<object>().ToList();
        }

        #region Numbers

        public static bool IsNumber(object value)
        {
            return value is int || value is long || value is short || value is byte || value is sbyte ||
                value is uint || value is ulong || value is ushort || value is double || value is float || value is decimal;
        }

        private static bool IsInteger(object value)
        {
            return value is int || value is long || value is short || value is byte || value is sbyte ||
                value is uint || value is ushort || (value is ulong && (ulong)value <= long.MaxValue);
        }

        /// <summary>
        /// An integer result as int where it fits, else long.
        /// </summary>
        public static object Narrow(long value)
        {
            return value >= int.MinValue && value <= int.MaxValue ? (object)(int)value : value;
        }

        public static object Negate(object value)
        {
            if (IsInteger(value))
            {
                return Narrow(-Convert.ToInt64(value, CultureInfo.InvariantCulture));
            }
            if (value is decimal)
            {
                return -(decimal)value;
            }
            if (IsNumber(value))
            {
                return -Convert.ToDouble(value, CultureInfo.InvariantCulture);
            }

            throw new InvalidOperationException("undefined method '-' for " + DescribeType(value));
        }

        public static object Arithmetic(string operation, object left, object right)
        {
            if (operation == "+" && left is string)
            {
                return (string)left + ToDisplayString(right);
            }

            if (operation == "+" && left is IList && right is IList)
            {
                return ((IList)left).Cast<object>().Concat(((IList)right).Cast<object>()).ToList();
            }

            if (operation == "*" && left is string && IsInteger(right))
            {
                return string.Concat(Enumerable.Repeat((string)left, Math.Max(Convert.ToInt32(right, CultureInfo.InvariantCulture), 0)));
            }

            if (!IsNumber(left) || !IsNumber(right))
            {
                throw new InvalidOperationException("undefined operation " + DescribeType(left) + " " + operation + " " + DescribeType(right));
            }

            if (IsInteger(left) && IsInteger(right))
            {
                long a = Convert.ToInt64(left, CultureInfo.InvariantCulture);
                long b = Convert.ToInt64(right, CultureInfo.InvariantCulture);
                switch (operation)
                {
                    case "+":
                        return Narrow(a + b);
                    case "-":
                        return Narrow(a - b);
                    case "*":
                        return Narrow(a * b);
                    case "/":
                        // Ruby rounds integer division down: -7 / 2 is -4.
                        long quotient = a / b;
                        if ((a % b != 0) && ((a < 0) != (b < 0)))
                        {
                            quotient--;
                        }
                        return Narrow(quotient);
                    case "%":
                        long remainder = a % b;
                        if (remainder != 0 && ((remainder < 0) != (b < 0)))
                        {
                            remainder += b;
                        }
                        return Narrow(remainder);
                }
            }

            if ((left is decimal || right is decimal) && !(left is double || left is float || right is double || right is float))
            {
                decimal a = Convert.ToDecimal(left, CultureInfo.InvariantCulture);
                decimal b = Convert.ToDecimal(right, CultureInfo.InvariantCulture);
                switch (operation)
                {
                    case "+":
                        return a + b;
                    case "-":
                        return a - b;
                    case "*":
                        return a * b;
                    case "/":
                        return a / b;
                    case "%":
                        return a % b;
                }
            }

            double x = Convert.ToDouble(left, CultureInfo.InvariantCulture);
            double y = Convert.ToDouble(right, CultureInfo.InvariantCulture);
            switch (operation)
            {
                case "+":
                    return x + y;
                case "-":
                    return x - y;
                case "*":
                    return x * y;
                case "/":
                    return x / y;
                default:
                    return x % y;
            }
        }

        #endregion

        #region Comparison

        public static bool AreEqual(object left, object right)
        {
            if (left == null || right == null)
            {
                return left == null && right == null;
            }

            if (IsNumber(left) && IsNumber(right))
            {
                return Compare(left, right) == 0;
            }

            // An enum equals its name or its number.
            if (left is Enum || right is Enum)
            {
                object enumValue = left is Enum ? left : right;
                object other = left is Enum ? right : left;
                if (other is string)
                {
                    return string.Equals(enumValue.ToString(), (string)other, StringComparison.Ordinal);
                }
                if (IsInteger(other))
                {
                    return Convert.ToInt64(enumValue, CultureInfo.InvariantCulture) == Convert.ToInt64(other, CultureInfo.InvariantCulture);
                }
            }

            return left.Equals(right);
        }

        public static int Compare(object left, object right)
        {
            if (IsNumber(left) && IsNumber(right))
            {
                if (IsInteger(left) && IsInteger(right))
                {
                    return Convert.ToInt64(left, CultureInfo.InvariantCulture).CompareTo(Convert.ToInt64(right, CultureInfo.InvariantCulture));
                }
                if ((left is decimal || right is decimal) && !(left is double || left is float || right is double || right is float))
                {
                    return Convert.ToDecimal(left, CultureInfo.InvariantCulture).CompareTo(Convert.ToDecimal(right, CultureInfo.InvariantCulture));
                }
                return Convert.ToDouble(left, CultureInfo.InvariantCulture).CompareTo(Convert.ToDouble(right, CultureInfo.InvariantCulture));
            }

            if (left is string && right is string)
            {
                return string.CompareOrdinal((string)left, (string)right);
            }

            var comparable = left as IComparable;
            if (comparable != null && right != null && left.GetType() == right.GetType())
            {
                return comparable.CompareTo(right);
            }

            throw new InvalidOperationException("comparison of " + DescribeType(left) + " with " + DescribeType(right) + " failed");
        }

        #endregion

        #region Members

        /// <summary>
        /// obj[key]: list position (negative counts from the end), string character, dictionary
        /// key, or the object's own indexer.
        /// </summary>
        public static object GetIndex(object target, List<object> keys)
        {
            if (target == null)
            {
                throw new InvalidOperationException("undefined method '[]' for nil");
            }

            if (keys.Count == 1)
            {
                object key = keys[0];

                var dictionary = target as IDictionary;
                if (dictionary != null)
                {
                    return dictionary.Contains(key) ? dictionary[key] : null;
                }

                if (IsInteger(key))
                {
                    int position = Convert.ToInt32(key, CultureInfo.InvariantCulture);

                    var text = target as string;
                    if (text != null)
                    {
                        position = position < 0 ? text.Length + position : position;
                        return position >= 0 && position < text.Length ? text[position].ToString() : null;
                    }

                    var list = target as IList;
                    if (list != null)
                    {
                        position = position < 0 ? list.Count + position : position;
                        return position >= 0 && position < list.Count ? list[position] : null;
                    }
                }
            }

            foreach (PropertyInfo property in target.GetType().GetProperties(BindingFlags.Public | BindingFlags.Instance))
            {
                ParameterInfo[] parameters = property.GetIndexParameters();
                object[] converted;
                if (parameters.Length > 0 && property.CanRead && TryConvertArguments(parameters, keys, out converted))
                {
                    return Invoke(property.GetGetMethod(), target, converted);
                }
            }

            throw new InvalidOperationException("undefined method '[]' for " + DescribeType(target));
        }

        /// <summary>
        /// Calls the property, field or method of that name: the name as written, its PascalCase
        /// form ("date_published" gives DatePublished), and for "x?" also IsX and HasX.
        /// </summary>
        public static object InvokeMember(object target, string name, List<object> arguments)
        {
            Type type = target.GetType();

            foreach (string candidate in GetCandidateNames(name))
            {
                if (arguments.Count == 0)
                {
                    PropertyInfo property = type.GetProperties(BindingFlags.Public | BindingFlags.Instance)
                        .FirstOrDefault(p => p.GetIndexParameters().Length == 0 && p.CanRead &&
                            string.Equals(p.Name, candidate, StringComparison.OrdinalIgnoreCase));
                    if (property != null)
                    {
                        return Invoke(property.GetGetMethod(), target, new object[0]);
                    }

                    FieldInfo field = type.GetFields(BindingFlags.Public | BindingFlags.Instance)
                        .FirstOrDefault(f => string.Equals(f.Name, candidate, StringComparison.OrdinalIgnoreCase));
                    if (field != null)
                    {
                        return field.GetValue(target);
                    }
                }

                IEnumerable<MethodInfo> methods = type.GetMethods(BindingFlags.Public | BindingFlags.Instance)
                    .Where(m => !m.IsSpecialName && !m.ContainsGenericParameters &&
                        string.Equals(m.Name, candidate, StringComparison.OrdinalIgnoreCase))
                    .OrderBy(m => m.GetParameters().Length == arguments.Count ? 0 : 1)
                    .ThenBy(m => m.Name == candidate ? 0 : 1);

                foreach (MethodInfo method in methods)
                {
                    object[] converted;
                    if (TryConvertArguments(method.GetParameters(), arguments, out converted))
                    {
                        return Invoke(method, target, converted);
                    }
                }
            }

            var dictionary = target as IDictionary;
            if (dictionary != null && arguments.Count == 0 && dictionary.Contains(name))
            {
                return dictionary[name];
            }

            throw new InvalidOperationException("undefined method '" + name + "' with " +
                arguments.Count.ToString(CultureInfo.InvariantCulture) + " argument(s) for " + DescribeType(target));
        }

        private static IEnumerable<string> GetCandidateNames(string name)
        {
            var names = new List<string>();
            string baseName = name.TrimEnd('?', '!');
            string pascal = ToPascalCase(baseName);

            names.Add(baseName);
            if (!names.Contains(pascal))
            {
                names.Add(pascal);
            }
            if (name.EndsWith("?", StringComparison.Ordinal))
            {
                names.Add("Is" + pascal);
                names.Add("Has" + pascal);
            }

            return names;
        }

        private static string ToPascalCase(string name)
        {
            var result = new StringBuilder();
            foreach (string part in name.Split(new[] { '_' }, StringSplitOptions.RemoveEmptyEntries))
            {
                result.Append(char.ToUpperInvariant(part[0])).Append(part.Substring(1));
            }
            return result.Length > 0 ? result.ToString() : name;
        }

        private static object Invoke(MethodInfo method, object target, object[] arguments)
        {
            try
            {
                return method.Invoke(target, arguments);
            }
            catch (TargetInvocationException ex) when (ex.InnerException != null)
            {
                throw new InvalidOperationException(method.DeclaringType.Name + "." + method.Name + " failed: " + ex.InnerException.Message, ex.InnerException);
            }
        }

        private static bool TryConvertArguments(ParameterInfo[] parameters, List<object> arguments, out object[] converted)
        {
            converted = null;

            int required = parameters.Count(p => !p.IsOptional);
            if (arguments.Count < required || arguments.Count > parameters.Length)
            {
                return false;
            }

            var values = new object[parameters.Length];
            for (int i = 0; i < parameters.Length; i++)
            {
                if (i >= arguments.Count)
                {
                    values[i] = parameters[i].DefaultValue;
                    continue;
                }

                object value;
                if (!TryConvert(arguments[i], parameters[i].ParameterType, out value))
                {
                    return false;
                }
                values[i] = value;
            }

            converted = values;
            return true;
        }

        private static bool TryConvert(object value, Type type, out object result)
        {
            result = value;

            if (type.IsByRef)
            {
                return false;
            }

            Type underlying = Nullable.GetUnderlyingType(type);
            if (value == null)
            {
                return !type.IsValueType || underlying != null;
            }

            Type target = underlying ?? type;
            if (target.IsInstanceOfType(value))
            {
                return true;
            }

            if (target.IsEnum)
            {
                if (value is string && Enum.IsDefined(target, value))
                {
                    result = Enum.Parse(target, (string)value);
                    return true;
                }
                if (IsInteger(value))
                {
                    result = Enum.ToObject(target, Convert.ToInt64(value, CultureInfo.InvariantCulture));
                    return true;
                }
                return false;
            }

            if (target == typeof(string))
            {
                result = ToDisplayString(value);
                return true;
            }

            if (IsNumber(value) && (target.IsPrimitive || target == typeof(decimal)) && target != typeof(bool) && target != typeof(char))
            {
                try
                {
                    result = Convert.ChangeType(value, target, CultureInfo.InvariantCulture);
                    return true;
                }
                catch (OverflowException)
                {
                    return false;
                }
            }

            return false;
        }

        public static string DescribeType(object value)
        {
            return value == null ? "nil" : value.GetType().Name;
        }

        #endregion
    }
}
