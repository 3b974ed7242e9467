/*
 * Declares lookup of a parameter by ParameterType, returning either the whole BaseParameter entity
 * or only its string value.
 */
using MelraDex.Core.Data.Entities;
using MelraDex.Core.Data.Entities.Parameters;

namespace MelraDex.Core.Data.Collections.ParameterCollections
{
    /// <summary>
    /// Summary description for IParameterCollection
    /// </summary>
    public interface IParameterCollection
    {
        string GetParameterValue(ParameterType parameterType);

        BaseParameter GetParameter(ParameterType parameterType);
    }
}
