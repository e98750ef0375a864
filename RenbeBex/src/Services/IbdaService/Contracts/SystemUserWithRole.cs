namespace RenbeBex.Services.IbdaService.Contracts
{
    /// <summary>A system user of the competition with one of its roles (SystemUsersRules).</summary>
    public class SystemUserWithRole : SystemUser
    {
        public int RoleID { get; set; }
    }
}
