/*
 * Request and reply shapes for sign-in, registration, activation-mail resend and password reset.
 * Every input class here derives from BaseInput, so each also carries device information, a system
 * language and an app id. Payloads report a success flag and a message for the user.
 * AuthUserPayload is a reply but also derives from BaseInput, and on sign-in it embeds
 * McUserAppInfo, the user and tenant profile.
 */
using Zalravel.MemoCard.Contracts.Enums;
using System;

namespace Zalravel.MemoCard.Contracts.Models
{
    public class AuthUserInput : BaseInput
    {
        public string UserName { get; set; }
        public string AuthKey { get; set; }
    }

    public class AuthUserPayload : BaseInput
    {
        public bool IsAuthenticated { get; set; }
        public bool AccountNotActivated { get; set; }
        public string UserMessage { get; set; }
        public McUserAppInfo McUserAppDto { get; set; }
    }

    public class CreateUserInput : BaseInput
    {
        public string EmailAddress { get; set; }
        public string FirstName { get; set; }
        public string LastName { get; set; }
        /// <summary>
        /// Gender travels as a plain int here, while McUserAppInfo carries it both as the
        /// GenderType enum and as an int.
        /// </summary>
        public int GenderType { get; set; }
        public string AuthKey { get; set; }
        public bool Newsletter { get; set; }
    }

    public class CreateUserPayload
    {
        public bool Success { get; set; }
        public string UserMessage { get; set; }
    }

    public class McUserAppInfo
    {
        public Guid UserId { get; set; }
        public string UserName { get; set; }
        public string FirstName { get; set; }
        public string LastName { get; set; }
        public string EmailAddress { get; set; }
        public Guid TenantId { get; set; }
        public string TenantName { get; set; }
        public string ThemeName { get; set; }
        /// <summary>
        /// Gender and GenderTypeId hold the same fact in two forms, and nothing in this class keeps
        /// them in step.
        /// </summary>
        public GenderType Gender { get; set; }
        public int GenderTypeId { get; set; }
        public string SysLang { get; set; }
        public RoleType UserRole { get; set; }
        public bool CreateCardSet { get; set; }
        public bool CategorySelection { get; set; }
        public bool HasOwnLearnGroup { get; set; }
        public bool IsPublisher { get; set; }
    }

    public class ResendActivationMailInput : BaseInput
    {
        public string EmailAddress { get; set; }
    }

    public class ResendActivationMailPayload
    {
        public bool ResendSuccess { get; set; }
        public string ResendErrorMessage { get; set; }
    }

    public class ResetPasswordInput : BaseInput
    {
        public string EmailAddress { get; set; }
    }

    public class ResetPasswordPayload
    {
        public bool ResetSuccess { get; set; }
        public string ResetErrorMessage { get; set; }
    }
}
