/*
 * Declares content that renders as full, summary or list HTML, exposing image and navigation URLs
 * and truncation.
 */
namespace MelraDex.Core.Templating
{
    public interface IBaseScriptingContent
    {
        string ImageUrl { get; }

        string NavigationUrl { get; }

        int TruncationLength { get; }

        string Render();

        string RenderSummary();

        string RenderList();

        /// <summary>
        /// Takes the length as a parameter, so it may differ from the TruncationLength property.
        /// </summary>
        string Truncate(string html, int truncationLength);
    }
}
