using FenraRo.Core.Abstractions.Services;

namespace FenraRo.AnthropinoDynamiko.OrganogrammaApp.Abstractions.DomainTypes
{
    /// <summary>
    /// The domain type provider of the Organogramma app.
    /// </summary>
    public class OrganogrammaDomainTypeProvider : IDomainTypeProvider
    {
    }
}
