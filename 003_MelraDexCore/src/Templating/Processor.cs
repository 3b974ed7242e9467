/*
 * Parses the template into a node list, then walks it with a recursive interpreter that appends to
 * one output buffer. Process resets three fields before each run: the context, the locals and the
 * output. Run, Evaluate and Variable all read and write those fields, so each call's state lives
 * on the instance and a later call replaces it. Evaluate resolves names through Variable and
 * member access through Member, which uses reflection. IsTrue and AreEqual supply the truth and
 * equality rules. Errors from parsing and from running both surface as TemplateProcessException.
 */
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
    /// Runs a scripting template (see Parser for the forms it takes) against a context and returns
    /// the text it writes. Each entry of the context is a variable of the template under its key,
    /// e.g. "context", "siteDetail" or "util"; a local assigned in the template is seen from there on.
    /// A member is a public property, field or method of the object, by its .NET name. nil and false
    /// are false, anything else true; == compares numbers by value and other values with Equals.
    /// Any failure, a syntax error included, is thrown as a TemplateProcessException.
    /// </summary>
    public class Processor
    {
        /// <summary>
        /// Read only by Variable. Process replaces a null table with an empty one, so lookups need
        /// no null check.
        /// </summary>
        private Hashtable _context;
        /// <summary>
        /// Holds assigned locals and each-loop variables. It is created fresh per call and compares
        /// names case-sensitively. A local shadows a context entry of the same name, and nothing
        /// removes a loop variable after its loop ends.
        /// </summary>
        private Dictionary<string, object> _locals;
        private StringBuilder _output;

        public string Process(string template, Hashtable context)
        {
            TemplateProgram program;
            // Only an ArgumentException from parsing is wrapped here; any other exception from
            // Parse passes out unchanged.
            try
            {
                program = (TemplateProgram)new Parser().Parse(template);
            }
            catch (ArgumentException ex)
            {
                throw new TemplateProcessException(ex.Message, ex);
            }

            // The state is reset only after a successful parse, so a syntax error leaves the
            // fields from an earlier call as they were.
            _context = context ?? new Hashtable();
            _locals = new Dictionary<string, object>(StringComparer.Ordinal);
            _output = new StringBuilder();
            try
            {
                Run(program.Nodes);
            }
            catch (Exception ex)
            {
                // MethodInfo.Invoke wraps a method's own exception in TargetInvocationException.
                // Unwrapping it puts the method's real message after "Template: " instead of the
                // reflection wrapper's text.
                Exception cause = ex is TargetInvocationException && ex.InnerException != null ? ex.InnerException : ex;
                throw new TemplateProcessException("Template: " + cause.Message, cause);
            }

            // Output is returned only when the whole run succeeds; on a failure the partial text
            // is dropped.
            return _output.ToString();
        }

        private void Run(List<TemplateNode> nodes)
        {
            foreach (TemplateNode node in nodes)
            {
                switch (node)
                {
                    case TextNode text:
                        _output.Append(text.Text);
                        break;

                    case OutputNode output:
                        // A discarded output is still evaluated, so a method call runs for its
                        // effects even though nothing is written.
                        object value = Evaluate(output.Value);
                        if (!output.Discard)
                        {
                            // With the invariant culture, Convert.ToString writes null as an empty
                            // string and writes 1.5 as "1.5" whatever the server culture is.
                            _output.Append(Convert.ToString(value, CultureInfo.InvariantCulture));
                        }
                        break;

                    case AssignNode assignment:
                        _locals[assignment.Name] = Evaluate(assignment.Value);
                        break;

                    case IfNode conditional:
                        bool condition = IsTrue(Evaluate(conditional.Condition));
                        // One comparison serves both keywords. With "if", Body runs when the
                        // condition is true. With any other keyword it runs when the condition is
                        // false: for example, a false condition gives false == false, which picks
                        // Body.
                        List<TemplateNode> branch = condition == (conditional.Keyword == "if") ? conditional.Body : conditional.Else;
                        if (branch != null)
                        {
                            Run(branch);
                        }
                        break;

                    case EachNode loop:
                        var items = Evaluate(loop.Source) as IEnumerable;
                        // A string is IEnumerable of chars, but it is rejected here rather than
                        // looped over character by character.
                        if (items == null || items is string)
                        {
                            throw new InvalidOperationException("'each' needs a collection, line " + loop.Line.ToString(CultureInfo.InvariantCulture));
                        }
                        foreach (object item in items)
                        {
                            // The item goes into the shared locals, where it overwrites any local
                            // and shadows any context entry of that name.
                            _locals[loop.Variable] = item;
                            Run(loop.Body);
                        }
                        break;
                }
            }
        }

        private object Evaluate(Expression expression)
        {
            switch (expression.Kind)
            {
                case "literal":
                    return expression.Value;
                case "variable":
                    return Variable(expression.Name);
                case "member":
                    object target = Evaluate(expression.Left);
                    // The target is evaluated first, then the arguments from left to right. A null
                    // argument list and an empty one both give zero arguments, which lets Member
                    // try a property or field first.
                    object[] arguments = expression.Arguments == null
                        ? new object[0]
                        : expression.Arguments.Select(Evaluate).ToArray();
                    return Member(target, expression.Name, arguments);
                case "!":
                    return !IsTrue(Evaluate(expression.Left));
                case "&&":
                    // C# && and || short-circuit, so the right side is skipped when the left
                    // decides. The result is a bool, not an operand value.
                    return IsTrue(Evaluate(expression.Left)) && IsTrue(Evaluate(expression.Right));
                case "||":
                    return IsTrue(Evaluate(expression.Left)) || IsTrue(Evaluate(expression.Right));
                default:
                    // Every remaining kind is treated as an equality test. Only "==" keeps the
                    // result, and every other kind, "!=" included, negates it.
                    bool equal = AreEqual(Evaluate(expression.Left), Evaluate(expression.Right));
                    return expression.Kind == "==" ? equal : !equal;
            }
        }

        private object Variable(string name)
        {
            object value;
            // Locals are searched first, then the context.
            if (_locals.TryGetValue(name, out value))
            {
                return value;
            }
            if (_context.ContainsKey(name))
            {
                return _context[name];
            }
            // A context key whose value is null counts as defined and yields nil; only a missing
            // key is an error.
            throw new InvalidOperationException("undefined variable '" + name + "'");
        }

        /// <summary>
        /// The property or field of that name (when no arguments are given), else the result of the
        /// first method of that name whose parameters take the arguments.
        /// </summary>
        private static object Member(object target, string name, object[] arguments)
        {
            // Member access on nil is an error rather than nil, so templates test != nil before a
            // chain.
            if (target == null)
            {
                throw new InvalidOperationException("'" + name + "' called on nil");
            }

            Type type = target.GetType();
            if (arguments.Length == 0)
            {
                // Indexers are skipped and names must match exactly. Among same-named properties,
                // the first one reflection returns is used.
                PropertyInfo property = type.GetProperties().FirstOrDefault(p => p.Name == name && p.GetIndexParameters().Length == 0);
                if (property != null)
                {
                    return property.GetValue(target, null);
                }
                // Type.GetField(name) finds only public fields, instance or static.
                FieldInfo field = type.GetField(name);
                if (field != null)
                {
                    return field.GetValue(target);
                }
            }

            // Only methods with exactly as many parameters as there are arguments are candidates,
            // so optional and params parameters are never filled in. They are tried in reflection
            // order, and the first whose parameters accept the arguments wins.
            foreach (MethodInfo method in type.GetMethods().Where(m => m.Name == name && m.GetParameters().Length == arguments.Length))
            {
                object[] converted = ConvertArguments(arguments, method.GetParameters());
                if (converted != null)
                {
                    return method.Invoke(target, converted);
                }
            }

            // This is also reached when arguments were given for a name that only a property or
            // field has, or when no overload accepts the arguments.
            throw new InvalidOperationException("undefined member '" + name + "' for " + type.Name);
        }

        /// <summary>
        /// The arguments as the parameters' types, or null when one of them does not convert.
        /// </summary>
        private static object[] ConvertArguments(object[] arguments, ParameterInfo[] parameters)
        {
            var converted = new object[arguments.Length];
            for (int i = 0; i < arguments.Length; i++)
            {
                Type parameterType = parameters[i].ParameterType;
                object argument = arguments[i];
                // Null fits only reference-type parameters, since Nullable<T> is a value type. A
                // non-null argument passes unchanged when it is already an instance of the
                // parameter type.
                if (argument == null ? !parameterType.IsValueType : parameterType.IsInstanceOfType(argument))
                {
                    converted[i] = argument;
                }
                else if (argument is IConvertible && typeof(IConvertible).IsAssignableFrom(parameterType) && !parameterType.IsEnum)
                {
                    try
                    {
                        converted[i] = Convert.ChangeType(argument, parameterType, CultureInfo.InvariantCulture);
                    }
                    catch (FormatException)
                    {
                        return null;
                    }
                    catch (InvalidCastException)
                    {
                        return null;
                    }
                }
                else
                {
                    return null;
                }
            }
            return converted;
        }

        private static bool IsTrue(object value)
        {
            // Only null and boolean false are false; 0, "" and empty collections all count as
            // true.
            return value != null && !(value is bool && !(bool)value);
        }

        private static bool AreEqual(object left, object right)
        {
            if (left == null || right == null)
            {
                return left == null && right == null;
            }
            if (IsNumber(left) && IsNumber(right))
            {
                // Mixed numeric types are compared by value as decimal, so int 3 == double 3.0 is
                // true where Equals would give false.
                return Convert.ToDecimal(left, CultureInfo.InvariantCulture) == Convert.ToDecimal(right, CultureInfo.InvariantCulture);
            }
            // The left operand's Equals decides, so "1" and 1 are unequal.
            return left.Equals(right);
        }

        private static bool IsNumber(object value)
        {
            TypeCode code = Type.GetTypeCode(value.GetType());
            // SByte through Decimal are the integral and floating-point TypeCodes. Boolean and
            // Char lie outside that range, so they are not treated as numbers.
            return code >= TypeCode.SByte && code <= TypeCode.Decimal;
        }
    }
}
