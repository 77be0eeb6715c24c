/*
 * Mail transports for notifications: plain SMTP or a given Exchange server version, with explicit
 * values from 0 to 6. DataContract and EnumMember make the values serialize by member name, and
 * the Exchange members take display names from the NotificationTransport resources.
 */
using System.Runtime.Serialization;
using System.ComponentModel.DataAnnotations;
using Calvanex.Domain.Catalogue.I18N;

namespace Calvanex.Domain.Catalogue.Entities
{
    [DataContract]
    public enum TransportType
    {
        [EnumMember]
        SMTP = 0,
        
        /// <summary>
        /// Exchange values rise with the server release, from 2007 SP1 at 1 to 2013 SP1 at 6, so
        /// numeric order follows release order.
        /// </summary>
        [EnumMember]
        [Display(ResourceType = typeof(NotificationTransport), Name = "Exchange2007_SP1")]
        Exchange2007_SP1 = 1, 
        
        [EnumMember]
        [Display(ResourceType = typeof(NotificationTransport), Name = "Exchange2010")]
        Exchange2010 = 2, 
        
        [EnumMember]
        [Display(ResourceType = typeof(NotificationTransport), Name = "Exchange2010_SP1")]
        Exchange2010_SP1 = 3, 
        
        [EnumMember]
        [Display(ResourceType = typeof(NotificationTransport), Name = "Exchange2010_SP2")]
        Exchange2010_SP2 = 4,
        
        [EnumMember]
        [Display(ResourceType = typeof(NotificationTransport), Name = "Exchange2013")]
        Exchange2013 = 5,

        [EnumMember]
        [Display(ResourceType = typeof(NotificationTransport), Name = "Exchange2013_SP1")]
        Exchange2013_SP1 = 6
    }
}
