using System;
using System.Collections.Generic;
using Calvanex.Briefing.Domain.NotPersisted;
using Calvanex.I18N;
using Calvanex.Core.ComponentModel;
using JALNOTIX.Core.Data;
using System.ComponentModel.DataAnnotations;
using System.Collections.ObjectModel;

namespace Calvanex.Briefing.Domain.Entities
{
    /// <summary>
    /// Terminal.
    /// </summary>
    public class Terminal : Entity<int>, IEntityWithSubdivisions
    {
        #region Constructors

        /// <summary>
        /// Constructor.
        /// </summary>
        public Terminal()
        {
            Subdivisions = new Collection<Subdivision>();
        }

        #endregion

        #region Properties

        /// <summary>
        /// Name.
        /// </summary>
        public virtual string Name { get; set; }

        /// <summary>
        /// Terminal registration key. For connect application with some terminal.
        /// </summary>
        public virtual Guid? RegistrationKey { get; set; }

        /// <summary>
        /// Binding key. Special key for connection to the Host service.
        /// </summary>
        public virtual string BindingKey { get; set; }

        /// <summary>
        /// Client host information, what organization and terminal connected.
        /// </summary>
        public virtual string ClientHostInfo { get; set; }

        /// <summary>
        /// Service port.
        /// </summary>
        public virtual int ServicePort { get; set; }

        /// <summary>
        /// Is starting from briefing (not from worker)
        /// </summary>
        public virtual bool IsStartingFromPreshiftBriefing { get; set; }

        /// <summary>
        /// Disallow workers to exit from schedule
        /// </summary>
        public virtual bool DisallowExit { get; set; }

        /// <summary>
        /// Allow a worker to logged in through a mobile device or any non-fixed device
        /// </summary>
        public virtual bool AllowLoginFromMobile { get; set; }

        /// <summary>
        /// Type.
        /// </summary>
        public virtual TerminalType Type { get; set; }

        /// <summary>
        /// Subdivisions.
        /// </summary>
        [LocalizedDisplayName(DisplayNameResourceType = typeof(I18N.Domain.Terminal), DisplayNameResourceName = "Subdivisions"),
            Required(ErrorMessageResourceType = typeof(PlatformShared), ErrorMessageResourceName = "RequiredInvalid")]
        public virtual ICollection<Subdivision> Subdivisions { get; set; }

        #endregion

        #region Methods

        /// <summary>
        /// Registers host.
        /// </summary>
        /// <param name="hostBindingKey">Host binding key.</param>
        /// <param name="information">Host information.</param>
        /// <returns>Wait token for host.</returns>
        public virtual string RegisterHost(string hostBindingKey, string information)
        {
            RegistrationKey = Guid.NewGuid();
            ClientHostInfo = information;
            BindingKey = hostBindingKey;

            return TerminalHelper.GenerateHostToken(BindingKey, RegistrationKey);
        }

        /// <summary>
        /// Unregister host.
        /// </summary>
        public virtual void UnregisterHost()
        {
            RegistrationKey = null;
            ClientHostInfo = string.Empty;
            BindingKey = string.Empty;
        }

        #endregion
    }
}
