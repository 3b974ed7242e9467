/*
 * Interception hooks. Preprocess and PostProcess each receive a MethodInvocation.
 */
namespace MelraDex.Core.Interception
{
	public interface IInterceptor
	{
		void Preprocess(MethodInvocation invocation);
		void PostProcess(MethodInvocation invocation);
	}
}
