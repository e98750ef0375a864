/*
 * Service identifiers with explicit, non-sequential values; Default is 0, Bebras 99.
 */
namespace RenbeBex.Services
{
    public enum ContentDBServicesEnum
    {
        Default = 0,
        Ibdaa = 2,
        Mawhoob = 5,
        Tamayoz = 9,
        Bebras = 99,
        kangaroo = 11,
        Training = 4,
        Sofraa = 10
    }
}
