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
        public string TenantName { get; set; }
        public string ThemeName { get; set; }
        public int UserRole { get; set; }
        public bool CreateCardSet { get; set; }
    }
}
