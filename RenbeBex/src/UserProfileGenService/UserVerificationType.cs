/*
 * Lists user verification kinds as short values numbered from zero in listed order, so reordering
 * them changes their values.
 */
#nullable disable

namespace UserProfileGenService
{
    public enum UserVerificationType : short
    {
        /// <summary>
        /// Value zero, the default for an unset field of this type.
        /// </summary>
        DontCare,
        NotVerified,
        Yakeen,
        Muqeem,
        Without,
        CitizenOfGCC,
        MuqeemExpired,
        Visitor,
        ForeignUser
    }
}
