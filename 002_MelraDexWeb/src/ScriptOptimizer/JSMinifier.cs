namespace MelraDex.Web.ScriptOptimizer
{
    using NUglify;
    using NUglify.JavaScript;

    /// <summary>
    /// Minifies the JavaScript that the script combiners serve, with NUglify.
    /// </summary>
    public class JSMinifier
    {
        /// <summary>
        /// The minified code; code that NUglify reports errors for is returned as it is, so a file
        /// the minifier can't read still reaches the browser. The code keeps its closing semicolon,
        /// because the combiners append file after file.
        /// </summary>
        public string GetMinifiedCode(string code)
        {
            var result = Uglify.Js(code, new CodeSettings { TermSemicolons = true });
            return result.HasErrors ? code : result.Code;
        }
    }
}
