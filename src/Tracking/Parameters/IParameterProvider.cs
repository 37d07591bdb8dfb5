/*
 * Adds its parameters into a caller-supplied dictionary rather than returning one.
 */
using System.Collections.Generic;

namespace Alsanor.Tracking.Parameters
{
    public interface IParameterProvider
    {
        void AddParametersTo(Dictionary<string, object> data);
    }
}
