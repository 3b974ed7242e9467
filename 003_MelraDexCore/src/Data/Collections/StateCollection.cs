/*
 * Serializable list of State entities that can also yield only those whose Enabled flag is set.
 */
using System;
using System.Collections.Generic;

using MelraDex.Core.Data.Entities;
using MelraDex.Core.Collections;

namespace MelraDex.Core.Data.Collections
{
    [Serializable]

    public class StateCollection : EntityCollection<State>
    {
        /// <summary>
        /// Lazy and in list order; each enumeration re-reads Items, so it reflects the current
        /// contents.
        /// </summary>
        public IEnumerable<State> GetEnabled()
        {
            foreach (State state in this.Items)
                if (state.Enabled)
                    yield return state;
        }
    }
}
