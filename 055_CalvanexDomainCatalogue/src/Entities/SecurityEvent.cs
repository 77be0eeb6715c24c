/*
 * A logged security event with its time, type, user login, IP address, privacy flag, free-text
 * content and optional node. Helpers turn it into display text. Date and time are formatted
 * separately, and an empty login or IP becomes a dash. The node label takes a different form for
 * the platform's default node. GetEventTypeName picks a localized label from the SecurityEventLog
 * resources by EventType and, for some types, appends EventContent.
 */
using System;
using CalvanexSecurityEventLog = Calvanex.Domain.Catalogue.I18N.SecurityEventLog;

namespace Calvanex.Domain.Catalogue.Entities {
    public class SecurityEvent {
        public int Id { get; set; }
        public DateTime TimeStamp { get; set; }
        public SecurityEventType EventType { get; set; }
        public String SystemUserLogin { get; set; }
        public String IpAddress { get; set; }
        public bool IsPrivate { get; set; }
        public string EventContent { get; set; }
        public Guid? NodeId { get; set; }
        public string NodeName { get; set; }
        public string NodeIdName { get; set; }


        /// <summary>
        /// Zero-padded day, month and four-digit year; the dots are literal separators.
        /// </summary>
        public string GetEventDate() => TimeStamp.ToString("dd.MM.yyyy");

        /// <summary>
        /// 24-hour clock; in .NET custom formats ':' is the culture's time separator rather than a
        /// fixed character.
        /// </summary>
        public string GetEventTime() => TimeStamp.ToString("HH:mm:ss");

        public string GetSystemUserLogin() => string.IsNullOrEmpty(SystemUserLogin) ? "-" : SystemUserLogin;

        public string GetIpAddress() => string.IsNullOrEmpty(IpAddress) ? "-" : IpAddress;

        /// <summary>
        /// For the default node, the caller's label replaces the stored name and NodeIdName follows
        /// after a space; otherwise NodeName "North" with NodeIdName "n1" gives "North (n1)".
        /// </summary>
        public string GetNodeName(string defaultNodeName) =>
            NodeName == JALNOTIX.Core.Platform.DefaultNode.Name ? defaultNodeName + " " + NodeIdName : NodeName + " (" + NodeIdName + ")";

        /// <summary>
        /// Types that carry a subject append ": " and EventContent, or a dash when it is empty;
        /// types without a case return an empty string.
        /// </summary>
        public string GetEventTypeName() {
            switch (EventType) {
                case SecurityEventType.LoginToSystemManagement:
                    return CalvanexSecurityEventLog.LoginToSystemManagement;
                case SecurityEventType.LogoutOfTheSystemManagement:
                    return CalvanexSecurityEventLog.LogoutOfTheSystemManagement;
                case SecurityEventType.DeleteEmployeePersonalCard:
                    return CalvanexSecurityEventLog.DeleteEmployeePersonalCard + ": " + (!string.IsNullOrEmpty(EventContent) ? EventContent : "-");
                case SecurityEventType.MultipleInvalidInputPassword:
                    return CalvanexSecurityEventLog.MultipleInvalidInputPassword;
                case SecurityEventType.ServiceStop:
                    return CalvanexSecurityEventLog.ServiceStop;
                case SecurityEventType.ServiceStart:
                    return CalvanexSecurityEventLog.ServiceStart;
                case SecurityEventType.CreateNewSystemUser:
                    return CalvanexSecurityEventLog.CreateNewSystemUser + ": " + (!string.IsNullOrEmpty(EventContent) ? EventContent : "-");
                case SecurityEventType.CreateNewLdapRole:
                    return CalvanexSecurityEventLog.CreateNewLdapRole + ": " + (!string.IsNullOrEmpty(EventContent) ? EventContent : "-");
                case SecurityEventType.AccessDenied:
                    // Wraps the content in square brackets and falls back to the localized
                    // admin-section label instead of a dash.
                    return CalvanexSecurityEventLog.AccesDeniedMessage + ": [" + (!string.IsNullOrEmpty(EventContent) ? EventContent : CalvanexSecurityEventLog.AdminSection) + "]";
                case SecurityEventType.ChangeSystemUserData:
                    // Change events return only the content, or a dash, with no localized prefix.
                    return (!string.IsNullOrEmpty(EventContent) ? EventContent : "-") + "";
                case SecurityEventType.ChangeLDAPRole:
                    return (!string.IsNullOrEmpty(EventContent) ? EventContent : "-") + "";
                case SecurityEventType.SystemUserDeleted:
                    return CalvanexSecurityEventLog.SystemUserDeleted + ": " + (!string.IsNullOrEmpty(EventContent) ? EventContent : "-");
                case SecurityEventType.DeleteLdapRole:
                    return CalvanexSecurityEventLog.DeleteLdapRole + ": " + (!string.IsNullOrEmpty(EventContent) ? EventContent : "-");
                default:
                    return string.Empty;
            }
        }
    }
}
