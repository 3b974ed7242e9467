using System;
using System.Reflection;

namespace MelraDex.Core.Interception
{
    /// <summary>
    /// State for one intercepted call, shared by every interceptor in the chain. Interceptors can
    /// change ReturnValue and Proceed.
    /// </summary>
    public class MethodInvocation
    {
        private MethodInfo _method;
        private object[] _parameters;
        private object _returnValue;
        private Type _implementingType;

        /// <summary>
        /// The parameters array is kept by reference, so changes to its elements are visible to the
        /// caller.
        /// </summary>
        public MethodInvocation(MethodInfo method, object[] parameters, Type implementingType)
        {
            _parameters = parameters;
            _method = method;
            // Starts true so the method runs unless an interceptor clears it.
            Proceed = true;
            _implementingType = implementingType;
        }

        /// <summary>
        /// Input parameters as an array.
        /// </summary>
        public object[] Parameters
        {
            get { return _parameters; }
        }

        /// <summary>
        /// Return value of the method after its execution.
        /// </summary>
        public object ReturnValue
        {
            get { return _returnValue; }
            set { _returnValue = value; }
        }

        /// <summary>
        /// MethodInfo object describing to the intercepted method call.
        /// </summary>
        public MethodInfo Method
        {
            get { return _method; }
        }

        /// <summary>
        /// Indicates if the underlying method should be executed.
        /// If Proceed was false on the Preprocess phase, the method wasn't executed.
        /// If Proceed is false during the Postprocess phase, the underlying method was already executed.
        /// 
        /// Default: true
        /// </summary>
        public bool Proceed { get; set; }

        /// <summary>
        /// Indicates if the method was already called during Preprocess.
        /// 
        /// Default: false
        /// </summary>
        public bool MethodCalled { get; set; }

        /// <summary>
        /// Type of the Service/DAO delegate
        /// </summary>
        public Type ImplementingType
        {
            get { return _implementingType; }

        }
    }
}
