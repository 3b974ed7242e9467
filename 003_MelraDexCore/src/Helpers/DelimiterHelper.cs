/*
 * Shared separator characters: the pipe and the comma.
 */
namespace MelraDex.Core.Helpers
{
    public static class DelimiterHelper
    {
        public const char PipelineDelimeter = '|';
        public const char CommaDelimeter = ',';
    }
}
