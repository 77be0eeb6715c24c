/*
 * A logged system event covering course, employee, install, update, protocol and archive actions.
 * It records who acted, from which IP, when and on which node, with helpers that produce display
 * text. A missing login or IP is shown as a dash, and the node label takes a different form for
 * the platform's default node. Type names come from the localized SystemEventLog resources, either
 * from an instance's Type or, through the static overload, from a bare SystemEventType value.
 */
using System;
using Calvanex.Domain.Catalogue.NonPersisted;
using CalvanexSystemEventLog = Calvanex.Domain.Catalogue.I18N.SystemEventLog;

namespace Calvanex.Domain.Catalogue.Entities {
    public class SystemEvent {
        public int Id { get; set; }
        public SystemEventType Type { get; set; }
        public string Name { get; set; }
        public string Login { get; set; }
        public string IpAddress { get; set; }
        public DateTime TimeStamp { get; set; }
        /// <summary>
        /// Not nullable, so an event without a node carries Guid.Empty.
        /// </summary>
        public Guid NodeId { get; set; }
        public string NodeName { get; set; }
        public string NodeIdName { get; set; }



        public string GetSystemUserLogin() => string.IsNullOrEmpty(Login) ? "-" : Login;

        public string GetIpAddress() => string.IsNullOrEmpty(IpAddress) ? "-" : IpAddress;

        /// <summary>
        /// For the default node, the caller's label plus a space and NodeIdName is shown; for any
        /// other node the result is NodeName followed by NodeIdName in parentheses.
        /// </summary>
        public string GetNodeName(string defaultNodeName) =>
            NodeName == JALNOTIX.Core.Platform.DefaultNode.Name ? defaultNodeName + " " + NodeIdName : NodeName + " (" + NodeIdName + ")";

        /// <summary>
        /// Returns the resource text alone, without appending any event content; unlisted types
        /// give an empty string.
        /// </summary>
        public string GetEventTypeName() {
            switch (Type) {
                case SystemEventType.DeleteCourse:
                    return CalvanexSystemEventLog.DeleteCourse;
                case SystemEventType.MassDeleteCourses:
                    return CalvanexSystemEventLog.MassDeleteCourses;
                case SystemEventType.CreateCourse:
                    return CalvanexSystemEventLog.CreateCourse;
                case SystemEventType.DownloadCourses:
                    return CalvanexSystemEventLog.DownloadCourses;
                case SystemEventType.SystemInstall:
                    return CalvanexSystemEventLog.SystemInstall;
                case SystemEventType.SystemUpdate:
                    return CalvanexSystemEventLog.SystemUpdate;
                case SystemEventType.CreateEmployee:
                    return CalvanexSystemEventLog.CreateEmployee;
                case SystemEventType.DeleteEmployee:
                    return CalvanexSystemEventLog.DeleteEmployee;
                case SystemEventType.MassDeleteEmployees:
                    return CalvanexSystemEventLog.MassDeleteEmployees;
                case SystemEventType.ProtocolChange:
                    return CalvanexSystemEventLog.ProtocolChange;
                case SystemEventType.ArchiveChange:
                    return CalvanexSystemEventLog.ArchiveChange;
                default:
                    return string.Empty;
            }
        }

        /// <summary>
        /// Same mapping for when only the enum value is at hand; its cases must stay in step with
        /// the instance method, or the two will return different labels for the same type.
        /// </summary>
        public static string GetEventTypeName(SystemEventType systemEventType) {
            switch (systemEventType) {
                case SystemEventType.DeleteCourse:
                    return CalvanexSystemEventLog.DeleteCourse;
                case SystemEventType.MassDeleteCourses:
                    return CalvanexSystemEventLog.MassDeleteCourses;
                case SystemEventType.CreateCourse:
                    return CalvanexSystemEventLog.CreateCourse;
                case SystemEventType.DownloadCourses:
                    return CalvanexSystemEventLog.DownloadCourses;
                case SystemEventType.SystemInstall:
                    return CalvanexSystemEventLog.SystemInstall;
                case SystemEventType.SystemUpdate:
                    return CalvanexSystemEventLog.SystemUpdate;
                case SystemEventType.CreateEmployee:
                    return CalvanexSystemEventLog.CreateEmployee;
                case SystemEventType.DeleteEmployee:
                    return CalvanexSystemEventLog.DeleteEmployee;
                case SystemEventType.MassDeleteEmployees:
                    return CalvanexSystemEventLog.MassDeleteEmployees;
                case SystemEventType.ProtocolChange:
                    return CalvanexSystemEventLog.ProtocolChange;
                case SystemEventType.ArchiveChange:
                    return CalvanexSystemEventLog.ArchiveChange;
                default:
                    return string.Empty;
            }
        }

    }
}
