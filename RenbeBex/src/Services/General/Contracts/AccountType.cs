/*
 * Account type record; Name and Created are typed object, so they accept any deserialized value.
 */
using RenbeBex.Services.General;

namespace RenbeBex.Services.General.Contracts
{
    public class AccountType
    {
        public int ID { get; set; }
        public object Name { get; set; }
        public object Created { get; set; }
    }

}
