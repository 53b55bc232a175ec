namespace FenraRo.Core.Abstractions.Services
{
    /// <summary>
    /// Names the domain types of an app; each app registers its own provider.
    /// </summary>
    public interface IDomainTypeProvider
    {
    }
}
