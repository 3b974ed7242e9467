/*
 * Pairs an Action with its ActionContent so both can be passed around together.
 */
using MelraDex.Core.Data.Entities;

namespace MelraDex.Core.Data.CompositeEntities
{
    [System.Serializable]
    public class ActionContentInformation
    {
        public Action Action { get; set; }
        public ActionContent ActionContent { get; set; }
    }
}
