/*
 * Carries the signed-in user's profile as the layout reads it as JSON from the back-end's
 * api/profile: identity, role, and three lists of posts, each post naming a unit and, for a
 * substitute, a person.
 */
using System.ComponentModel;

namespace FenraRo.AnthropinoDynamiko.OrganogrammaApp.Abstractions
{
    /// <summary>
    /// The signed-in user's profile, from the back-end.
    /// </summary>
    public class UIOrganogrammaUserProfileInfoDto
    {
        /// <summary>
        /// Nullable, so a profile may come without it.
        /// </summary>
        public int? ErgazomenosId { get; set; }
        public string FullName { get; set; }
        public string Email { get; set; }
        public OrganogrammaUserRole Role { get; set; }
        /// <summary>
        /// Any of the three lists may be null; the tests set them to null and expect the page still
        /// to render.
        /// </summary>
        public List<UIOrganogrammaThesiDto> TheseisDtosTopothetimenosSimera { get; set; }
        public List<UIOrganogrammaThesiDto> TheseisDtosPouAnaplironeiSimera { get; set; }
        public List<UIOrganogrammaThesiDto> DilomenesAftomatesAnapliroseis { get; set; }
    }

    /// <summary>
    /// A post held or covered today, or a substitute, in a unit.
    /// </summary>
    public class UIOrganogrammaThesiDto
    {
        public string Monada { get; set; }
        public string MonadaIerarxikiPerigrafi { get; set; }
        public bool Proistamenou { get; set; }
        public bool Epoptis { get; set; }
        public string ErgazomenosEponimo { get; set; }
        public string ErgazomenosOnoma { get; set; }
    }

    /// <summary>
    /// A role absent from the JSON reads as the default value 0, Ergazomenos.
    /// </summary>
    public enum OrganogrammaUserRole
    {
        [Description("Εργαζόμενος")]
        Ergazomenos,
        [Description("Προϊστάμενος")]
        Proistamenos
    }
}
