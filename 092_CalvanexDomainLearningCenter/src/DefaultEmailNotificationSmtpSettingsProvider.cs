/*
 * Assembles the email notification settings for the current node from several stores: the SMTP
 * settings record selected for the node, the node record, the global profile activation code
 * configuration, the module configuration and the profile names that require an activation code.
 * Get returns null when no SMTP settings are selected, which DefaultNotificationExecutor treats as
 * nothing to send. The node URL placed in the result has localhost addresses replaced by this
 * machine's IPv4 address.
 */
using Calvanex.Configuration;
using Calvanex.Domain.Catalogue.Smtp;
using Calvanex.Domain.Common;
using Calvanex.Domain.Common.Nodes;
using Calvanex.Domain.LearningCenter.Repositories;
using JALNOTIX.Core;
using JALNOTIX.Core.Data;
using JALNOTIX.Core.Data.NHibernate;
using System;
using System.Linq;
using System.Net;
using System.Net.Sockets;
using Rendarel.Notifications.Email.Contracts;

namespace Calvanex.Domain.LearningCenter
{
    public class DefaultEmailNotificationSmtpSettingsProvider :
        IEmailNotificationSmtpSettingsProvider
    {
        private readonly IDisconnectedProfileNamesRepository _disconnectedProfileNamesRepository;
        private readonly IGlobalConfigurationStorage _globalConfigurationStorage;
        private readonly ISmtpSettingsRepository _smtpSettingsRepository;
        private readonly IUnitOfWorkFactory _unitOfWorkFactory;
        private readonly INodesRepository _nodesRepository;
        private readonly ISessionManager _sessionManager;

        public DefaultEmailNotificationSmtpSettingsProvider(IDisconnectedProfileNamesRepository disconnectedProfileNamesRepository,
            IGlobalConfigurationStorage globalConfigurationStorage,
            ISmtpSettingsRepository smtpSettingsRepository,
            IUnitOfWorkFactory unitOfWorkFactory,
            INodesRepository nodesRepository,
            ISessionManager sessionManager)
        {
            _disconnectedProfileNamesRepository = disconnectedProfileNamesRepository;
            _globalConfigurationStorage = globalConfigurationStorage;
            _smtpSettingsRepository = smtpSettingsRepository;
            _unitOfWorkFactory = unitOfWorkFactory;
            _nodesRepository = nodesRepository;
            _sessionManager = sessionManager;
        }

        public EmailNotificationSmtpSettings Get()
        {
            // GetCurrent yields only a reference whose Id is used to load the full record below;
            // an Id of 0 is handled the same as no record at all.
            var smtpSettingsInfo = _smtpSettingsRepository.GetCurrent(PContext.ExecutingModule.Context.NodeData.Id);

            if (smtpSettingsInfo == null || smtpSettingsInfo.Id == 0)
            {
                return null;
            }

            var smtpSettings = _smtpSettingsRepository.GetById(smtpSettingsInfo.Id);
            // Read from the same module context as above and copied into the result's NodeId.
            var nodeId = PContext.ExecutingModule.Context.NodeData.Id;
            var node = _nodesRepository.GetById(nodeId);

            var profileActivationCodeConfiguration = _globalConfigurationStorage.Get<ProfileActivationCodeConfiguration>();

            // The module configuration and the profile names are read inside this unit of work. It
            // is not committed and only scopes those reads; the result object is fully built
            // before the unit of work is disposed.
            using (var unitOfWork = _unitOfWorkFactory.Create())
            {
                var calvanexConfiguration = Config.Get<CalvanexConfiguration>(_sessionManager);
                var profileNames = _disconnectedProfileNamesRepository.GetOnlyWithRequiredActivationCode();

                return new EmailNotificationSmtpSettings
                {
                    ServerName = smtpSettings.ServerName,
                    ServerPort = smtpSettings.ServerPort,
                    Login = smtpSettings.Login,
                    Password = smtpSettings.EncryptedPassword,
                    UseSsl = smtpSettings.UseSsl,
                    DisableAutomaticSending = smtpSettings.DisableAutomaticSending,
                    NotifyOption = (NotifyOption)smtpSettings.NotifyOptionNumber,
                    SenderEmail = smtpSettings.SenderEmail,
                    Upcoming = smtpSettings.GetUpcommingAsInts(),
                    EarlyAccessUpcoming = smtpSettings.GetEarlyAccessUpcommingAsInts(),
                    Overdue = smtpSettings.Overdue,
                    IncludeLoginAndPasswordIntoNotifications = smtpSettings.IncludeLoginAndPasswordIntoNotifications,
                    Transport = smtpSettings.TransportType,
                    EmployeeEmailNotificationExamsList = smtpSettings.EmployeeEmailNotificationExamsList,
                    EmployeeEmailNotificationSalutation = smtpSettings.EmployeeEmailNotificationSalutation,
                    EmployeeEmailNotificationPassProfileExam = smtpSettings.EmployeeEmailNotificationPassProfileExam,
                    SupervisorsEmailNotificationSalutation = smtpSettings.SupervisorsEmailNotificationSalutation,
                    EmployeeNotificationSubject = smtpSettings.EmployeeNotificationSubject,
                    SupervisorNotificationSubject = smtpSettings.SupervisorNotificationSubject,
                    StudyFlowEmployeeNotificationSubject = smtpSettings.StudyFlowEmployeeNotificationSubject,
                    StudyFlowSupervisorNotificationSubject = smtpSettings.StudyFlowSupervisorNotificationSubject,
                    NodeId = nodeId,
                    NodeUrl = GetFullNodeUrl(node.GetUrl(false)),
                    NodePort = node.Port,
                    UILocale = calvanexConfiguration.UILocale,
                    ActivationCodeInfo =  new ActivationCodeInfo
                    {
                        ProfileActivationCode = calvanexConfiguration.ProfileActivationCode,
                        IsProfileActivationCodeAutoGenerated = profileActivationCodeConfiguration.AutoGenerated,
                        ProfileActivationCodePeriod = profileActivationCodeConfiguration.AutoGenerated ? profileActivationCodeConfiguration.Period : 0,
                        OnlyProfilesWithIsActivationCodeRequired = profileNames
                    }
                };
            }
        }

        private static string GetFullNodeUrl(string baseNodeUrl)
        {
            var resultLink = baseNodeUrl;
            var ip = "?";

            foreach(var addr  in Dns.GetHostEntry(Dns.GetHostName()).AddressList.Where(address => address.AddressFamily == AddressFamily.InterNetwork))
            {
                ip = addr.ToString();
            }

            resultLink = resultLink.Replace("localhost", ip);
            resultLink = resultLink.Replace("127.0.0.1", ip);

            return resultLink;
        }
    }
}
