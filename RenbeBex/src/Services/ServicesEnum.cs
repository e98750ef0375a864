/*
 * Service numbers that differ from ContentDBServicesEnum: Ibdaa is 5 here but 2 there.
 */
namespace RenbeBex.Services
{
    public enum ServicesEnum
    {
        Default = 0,
        Ibdaa = 5,
        Mawhoob = 4,
        Tamayoz = 2,
        Bebras = 11,
        kangaroo = 7,
        Training = 3,
        Sofraa = 44,
        MawhoobPayment = 17
    }
}
