/*
 * Common fields that every request input inherits: device information, system language and an app
 * Guid.
 */
using System;

namespace Zalravel.MemoCard.Contracts.Models
{
    public class BaseInput
    {
        public string DeviceInformation { get; set; }
        public string SysLang { get; set; }
        public Guid AppId { get; set; }
    }
}
