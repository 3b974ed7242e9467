namespace MelraDex.Web.UI
{
    /// <summary>
    /// Base of the page templates that hold the containers. Containers report every container and
    /// module they add, in tree order, so the template knows the modules of the page.
    /// </summary>
    public abstract class TemplateBase : UserControlBase
    {
        private readonly ModuleBaseCollection _modules = new ModuleBaseCollection();

        /// <summary>
        /// The containers and modules added to the page so far, in the order they were added.
        /// </summary>
        protected ModuleBaseCollection Modules
        {
            get { return this._modules; }
        }

        /// <summary>
        /// Called by a container after it has added the control to the page.
        /// </summary>
        public virtual void ControlAdded(ModuleBase control)
        {
            this._modules.Add(control);
        }
    }
}
