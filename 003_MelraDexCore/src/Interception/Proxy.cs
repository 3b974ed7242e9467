/*
 * Runs an IInterceptor array around a MethodInvocation, in array order. In either phase, an
 * interceptor that sets Proceed to false stops the interceptors after it.
 */
namespace MelraDex.Core.Interception
{
    public class Proxy
    {
        private IInterceptor[] _interceptors;

        public Proxy(IInterceptor[] interceptors)
        {
            _interceptors = interceptors;
        }

        /// <summary>
        /// Returns false once an interceptor clears Proceed. For example, with three interceptors
        /// where the second clears it, the third never runs. A null array returns true.
        /// </summary>
        public  bool Preprocess(MethodInvocation invocation)
        {
            bool result = true;
            if (_interceptors != null)
            {
                foreach (IInterceptor interceptor in _interceptors)
                {
                    interceptor.Preprocess(invocation);
                    if (!invocation.Proceed)
                    {
                        result = false;
                        break;
                    }
                }
            }
            return result;
        }

        /// <summary>
        /// Proceed is not reset here, so if it is already false on entry, the first interceptor
        /// still runs and the loop then stops.
        /// </summary>
        public void PostProcess(MethodInvocation invocation)
        {
            if (_interceptors != null)
            {
                foreach (IInterceptor interceptor in _interceptors)
                {
                    interceptor.PostProcess(invocation);
                    if (!invocation.Proceed)
                    {
                        break;
                    }
                }
            }
        }
    } 
}
