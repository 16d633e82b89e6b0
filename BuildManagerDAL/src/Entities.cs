/*
 * Declares plain data classes nested inside Entities, with auto-properties only; there is no
 * behaviour, validation or shared state. Only ValidateResponse and ApiResponse have constructors,
 * and they set defaults. Some types point to others: Build holds a ValidateResponse, and
 * LanguagewiseComponent holds a list of ComponentByLanguage. Every other reference-typed property
 * starts as null, so lists, streams and nested objects must be assigned before they are read.
 */
using System;
using System.Collections.Generic;
using System.IO;

namespace BuildManagerDAL
{
   /// <summary>
   /// Entities has no members of its own and only groups the nested types, so they are reached by
   /// qualified names such as Entities.Build.
   /// </summary>
   public class Entities
    {
        public class Build
        {
            public int Id { get; set; }
            public string FileUrl { get; set; }
            public string Name { get; set; }
            public string Token { get; set; }
            public string AuthToken { get; set; }
            public bool IsSevere { get; set; }
            public int Version { get; set; }

            public int CriticalAfterDays { get; set; }

            public bool DeleteFlag { get; set; }

            /// <summary>
            /// Stays null until assigned, because Build has no constructor that creates it; the
            /// defaults in ValidateResponse apply only once an instance is actually constructed.
            /// </summary>
            public ValidateResponse Response { get; set; }

        }

        public class ValidateResponse
        {
            public bool Status { get; set; }

            public string Message { get; set; }

            /// <summary>
            /// A new instance reads as a failure with an empty, non-null message, so success is
            /// reported only where code explicitly sets Status to true.
            /// </summary>
            public ValidateResponse()
            {
                Status = false;
                Message = string.Empty;
            }
        }

        public class BuildResponse
        {
            public string FileName { get; set; }

            /// <summary>
            /// The class neither opens nor disposes this stream, so whoever assigns or consumes it
            /// owns its lifetime and read position.
            /// </summary>
            public Stream Content { get; set; }

        }

        public class ApiResponse
        {
            public bool Result { get; set; }

            public string Message { get; set; }

            public string Data { get; set; }

            /// <summary>
            /// A new instance reads as a failure: Result is false, and Message and Data are empty
            /// strings rather than null, so they can be used without a null check.
            /// </summary>
            public ApiResponse()
            {
                Result = false;
                Message = string.Empty;
                Data = string.Empty;
            }
        }

        public class BuildRequest
        {
            public int Id { get; set; }

            public string Name { get; set; }

            public string Token { get; set; }

            public bool IsActive { get; set; }

            public int CreatedBy { get; set; }

            public int UpdatedBy { get; set; }

            /// <summary>
            /// Dates are kept as strings with no parsing or format check in this class, so their
            /// format is whatever the code that fills them supplies.
            /// </summary>
            public string CreatedDate { get; set; }


            public string UpdatedDate { get; set; }
        }

        public class BuildversionRequest
        {
            public int Id { get; set; }

            public int BuildId { get; set; }

            public int Version { get; set; }

            public string FileUrl { get; set; }

            public bool IsSevere { get; set; }

            public string FileData { get; set; }

            public bool IsActive { get; set; }

            public int CreatedBy { get; set; }

            public int UpdatedBy { get; set; }

            public string CreatedDate { get; set; }


            public string UpdatedDate { get; set; }

            /// <summary>
            /// This string has no link to the integer CriticalAfterDays below, and nothing here
            /// keeps the two in step, so setting one leaves the other unchanged.
            /// </summary>
            public string DisplayCriticalAfterDays { get; set; }

            public int CriticalAfterDays { get; set; }

            public int TypeId { get; set; }

        }

        public class LoginRequest
        {
            public int Id { get; set; }

            public int RoleId { get; set; }

            public string Name { get; set; }

            public string UserName { get; set; }

            public string Password { get; set; }

            public string OldPassword { get; set; }

            public int CreatedBy { get; set; }

            public int UpdatedBy { get; set; }

            public string CreatedDate { get; set; }


            public string UpdatedDate { get; set; }

            public bool IsActive { get; set; }

            /// <summary>
            /// Null until assigned, so code reading it must tell a missing list apart from an empty
            /// one.
            /// </summary>
            public List<int> Projects { get; set; }
        }

        public class TransactStatus
        {
            public int AffectedRows { get; set; }

            public string Message { get; set; }

        }

        public class zAttribute
        {
            public int Id { get; set; }

            public string Type { get; set; }

            public string Value { get; set; }

            public string DisplayText { get; set; }

            public int Sequence { get; set; }
        }

        public class ProjectDetails
        {
            public int Id { get; set; }

            public int CreatedBy { get; set; }

            public int UpdatedBy { get; set; }

            public string Name { get; set; }

            public string DomainName { get; set; }


            public string ConnectionString { get; set; }

            public int DefaultLanguage { get; set; }

            public bool IsActive { get; set; }

            /// <summary>
            /// Like the other list properties, this starts as null because no constructor
            /// initialises it.
            /// </summary>
            public List<int> Languages { get; set; }

            public string IDS { get; set; }

            public int BuildId { get; set; }

            public int UserId { get; set; }

        }

        public class PageDetails
        {
            public int Id { get; set; }

            public int ProjectId { get; set; }

            public string Name { get; set; }

            public string ProjectName { get; set; }
        }

        public class ProjectLanguageMapping
        {
            public int ProjectId { get; set; }

            /// <summary>
            /// Null on a new instance; a mapping with no languages needs an explicit empty list if
            /// consumers iterate it.
            /// </summary>
            public List<int> Languages { get; set; }
        }

        public class UserProjectMapping
        {
            public int LoginId { get; set; }

            /// <summary>
            /// Null until assigned, with the same null-versus-empty distinction as the other list
            /// properties.
            /// </summary>
            public List<int> Projects { get; set; }

            public int CreatedBy { get; set; }
        }

        public class Component
        {
            public int Id { get; set; }

            public int PageId { get; set; }

            public string Name { get; set; }

            public string Remarks { get; set; }

            public string Tooltip { get; set; }

            public string ComponentText { get; set; }

            public int CreatedBy { get; set; }
            public int LanguageId { get; set; }

            public int UpdatedBy { get; set; }

            /// <summary>
            /// Nullable, so null means no limit value was supplied, which is different from a limit
            /// of 0. For example, null and 0 are distinct states.
            /// </summary>
            public int? LimitChars { get; set; }

        }

        public class ComponentByLanguage
        {
            public int Id { get; set; }

            public int ComponentId { get; set; }

            public int LanguageId { get; set; }

            public string Tooltip { get; set; }

            public string Remarks { get; set; }

            public string ComponentText { get; set; }

            public string TranslatedText { get; set; }

            public int CreatedBy { get; set; }

            public int UpdatedBy { get; set; }

            public string LastModifiedBy { get; set; }

            public string LastModifiedTime { get; set; }

            /// <summary>
            /// Nullable for the same reason as Component.LimitChars: null is kept separate from an
            /// explicit 0.
            /// </summary>
            public int? LimitChars { get; set; }
        }

        public class ComponentRequest
        {
            public int ProjectId { get; set; }

            public int LanguageId { get; set; }
        }

        public class PatchGenerateRequest
        {
            public int ProjectId { get; set; }

            public int BuildId { get; set; }

            public int CreatedBy { get; set; }

            public int FileTypeId { get; set; }
        }

        public class LanguagewiseComponent
        {
            public int Id { get; set; }
            public string Name { get; set; }
            /// <summary>
            /// Holds the per-language rows of type ComponentByLanguage; it is null until assigned
            /// because no constructor creates the list.
            /// </summary>
            public List<ComponentByLanguage> Translation { get; set; }
        }
    }
}
