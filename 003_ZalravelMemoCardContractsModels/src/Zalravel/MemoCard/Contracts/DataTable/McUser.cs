using System;
using SQLite;

namespace Zalravel.MemoCard.Contracts.DataTable
{
    /// <summary>
    /// The logged-in user; one row is expected. UserRole is kept as its number (1 = admin).
    /// </summary>
    [Table(nameof(McUser))]
    public class McUser
    {
        [PrimaryKey] public Guid UserId { get; set; }
        public string UserName { get; set; }
        public string FirstName { get; set; }
        public string LastName { get; set; }
        public string EmailAddress { get; set; }
        public Guid TenantId { get; set; }
        public string TenantName { get; set; }
        public string ThemeName { get; set; }
        public Enums.GenderType Gender { get; set; }
        public int GenderTypeId { get; set; }
        public string SysLang { get; set; }
        public int UserRole { get; set; }
        public bool CreateCardSet { get; set; }
        public bool CategorySelection { get; set; }
        public bool HasOwnLearnGroup { get; set; }
        public bool IsPublisher { get; set; }
    }
}
