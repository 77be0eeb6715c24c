/*
 * Decides whether a briefing is blocked by the activation state. Codes that start with one of the
 * listed prefixes are commercial, and they become unavailable once IsActivationExpired reports
 * Expired or Trial.
 */
using Calvanex.Core.Security;
using System;
using System.Linq;

namespace Calvanex.Briefing
{
    /// <summary>
    /// Класс сервиса управления доступом к сущностям инструктажей
    /// </summary>
    public static class BriefingAccessService
    {
        //отпечатки классов инструктажей, которые не доступны при неактивации Комбайна
        private static readonly string[] forbidenBriefingsStartCodes = { "ПИ", "ВИ", "ДПИ" };
        public static bool BriefingNotAccessible(bool isExpired, string brifingCode)
        {
            // A null or empty code is never blocked.
            if (String.IsNullOrEmpty(brifingCode))
            {
                return false;
            }

            return isExpired && forbidenBriefingsStartCodes.Any(c => brifingCode.StartsWith(c));
        }

        public static bool IsActivationExpired()
        {
            var state = Binding.EnsureActivation();
            // Trial counts as expired here, whereas TerminalsActivationInformer accepts Trial as a
            // usable state.
            return state == ActivationState.Expired
                || state == ActivationState.Trial;
        }

        public static bool IsBriefingCommercial(string brifingCode)
        {
            return forbidenBriefingsStartCodes.Any(c => brifingCode.StartsWith(c));
        }
    }
}
