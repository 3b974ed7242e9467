/*
 * A base user control whose Save does nothing and whose Validate returns true unless a derived
 * control overrides them.
 */
using System.Web.UI;

namespace MelraDex.Admin.Web.UI
{
    public class ControlBase: UserControl
    {

        public virtual void Save()
        {
        }

        public virtual bool Validate()
        {
            return true;
        }    
    }
}
