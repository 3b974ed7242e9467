namespace MelraDex.Web.ScriptOptimizer
{
    using NUglify;

    /// <summary>
    /// Minifies the style sheets that the style sheet combiner serves, with NUglify.
    /// </summary>
    public static class CssMinifier
    {
        /// <summary>
        /// The minified style sheet; one that NUglify reports errors for is returned as it is.
        /// </summary>
        public static string CssMinify(string css)
        {
            var result = Uglify.Css(css);
            return result.HasErrors ? css : result.Code;
        }
    }
}
