namespace MelraDex.Web.Rewriter
{
    using System;
    using System.Web;
    using MelraDex.Core.Data.Entities;
    using MelraDex.Core.Services;
    using MelraDex.Core.Web;

    /// <summary>
    /// Http module implementation
    /// </summary>
    public sealed class UrlRewriterModule : IHttpModule
    {
        #region Public Methods

        /// <summary>
        /// Realease resources held by <see cref="UrlRewriterModule"/>.
        /// </summary>
        void IHttpModule.Dispose()
        {
            // Nothing to dispose; 
        }

        /// <summary>
        /// Initializes a module.
        /// </summary>
        /// <param name="context">An <see cref="HttpApplication"/> that provides access to the methods, properties, and events common to all application objects within an ASP.NET application</param>
        void IHttpModule.Init(HttpApplication context)
        {
            // Only BeginRequest is hooked, so every request, static files included when routed
            // through managed modules, goes through the chain.
            context.BeginRequest += this.Context_BeginRequest;
        }

        /// <summary>
        /// Handles the BeginRequest event of the context.
        /// </summary>
        /// <param name="sender">The source of the event.</param>
        /// <param name="e">The <see cref="EventArgs"/> instance containing the event data.</param>
        public void Context_BeginRequest(object sender, EventArgs e)
        {
            // A new chain is built per request, so handlers hold no state between requests.
            var handlerChain = new HandlerChain();
            handlerChain.Handle();
        }

        #endregion Public Methods
    }
}
