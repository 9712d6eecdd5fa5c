using System.Collections.Generic;

namespace BrinoTor.Core.Models
{
    /// <summary>
    /// Generic errors reporting class based on <see cref="List{T}" />. 
    /// The primary purpose of this class is to signal WebAPI middleware to format reported
    /// errors automatically.
    /// </summary>
    /// <typeparam name="T">Model errors type.</typeparam>
    public class ModelStateErrors<T> : List<T>, IErrors
    {
    }
}
