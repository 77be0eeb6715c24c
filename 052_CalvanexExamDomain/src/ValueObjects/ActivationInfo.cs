/*
 * Works out whether an activation is still valid and which expiry banner to show. Trial and
 * subscription dates are compared with the last write time of the EDI file, or with the current
 * time if that file is missing or cannot be read. Exclusive installations are always valid. Plain
 * activations are valid according to their activated flag.
 */
using System;
using System.IO;

namespace Calvanex.Exam.Domain.ValueObjects
{
    public class ActivationInfo
    {
        private readonly bool _isSubscription;

        private readonly bool _isTrial;
        private readonly DateTime _subscriptionDateEnd;
        private readonly bool _isExclusive;
        private readonly bool _isActiveted;
        private readonly string _calvanexEdiPath;

        public ActivationInfo(bool isExclusive, bool isActiveted, bool isSubscription, DateTime subscriptionDateEnd, string calvanexEdiPath, bool isTrial)
        {
            _isExclusive = isExclusive;
            _isActiveted = isActiveted;
            _isSubscription = isSubscription;
            _subscriptionDateEnd = subscriptionDateEnd;
            _calvanexEdiPath = calvanexEdiPath;
            _isTrial = isTrial;
        }

        public enum State
        {
            TrialLess30Days,
            SubscriptionLess30Days,
            TrialExpired,
            SubscriptionExpired
        }

        /// <summary>
        /// An exclusive installation is valid without any check. A trial or subscription is valid
        /// through its end date, inclusive, measured against the reference date. Any other case is
        /// valid according to the activated flag.
        /// </summary>
        public bool IsActual()
        {
            if (_isExclusive)
            {
                return true;
            }

            if (_isSubscription || _isTrial)
            {
                if (_subscriptionDateEnd.Date >= GetLastWriteTime().Date)
                {
                    return true;
                }

                return false;
            }

            return _isActiveted;
        }

        public BannerInfo GetBannerStatus()
        {
            if (!_isSubscription && !_isTrial)
            {
                return null;
            }

            // last counts whole days from the reference date to the end date, and displayedDays
            // counts the reference day too. For example, an end date 5 days ahead gives last 5,
            // and the banner shows 6.
            var last = (int)(_subscriptionDateEnd.Subtract(GetLastWriteTime().Date)).TotalDays;
            var displayedDays = last + 1;

            // A banner is shown only when fewer than 30 days remain or the term has run out.
            if (!IsNeedBanner(last))
            {
                return null;
            }

            const int daysLimit = 30;

            // Between 0 and 29 days left gives a "less than 30 days" banner of the trial or
            // subscription kind.
            if (last >= 0 && last < daysLimit)
            {
                return _isTrial ? new BannerInfo { BannerState = State.TrialLess30Days, DisplayedDays = displayedDays }
                                : new BannerInfo { BannerState = State.SubscriptionLess30Days, DisplayedDays = displayedDays };
            }

            // A negative last means the term has expired; the banner shows how many days ago, as a
            // positive number.
            if (last < 0)
            {
                var days = Math.Abs(last);

                return _isTrial ? new BannerInfo { BannerState = State.TrialExpired, DisplayedDays = days }
                                : new BannerInfo { BannerState = State.SubscriptionExpired, DisplayedDays = days };
            }

            return null;
        }

        /// <summary>
        /// Falls back to DateTime.Now when the file does not exist, or when any exception occurs,
        /// for example a null or invalid path.
        /// </summary>
        private DateTime GetLastWriteTime()
        {
            try
            {
                var fileInfo = new FileInfo(_calvanexEdiPath);
                if (!fileInfo.Exists)
                {
                    return DateTime.Now;
                }

                return fileInfo.LastWriteTime;
            }
            catch
            {
                return DateTime.Now;
            }
        }

        private static bool IsNeedBanner(int subscriptionDays)
        {
            const int daysLimit = 30;
            return subscriptionDays < daysLimit;
        }

        public class BannerInfo
        {
            public State BannerState { get; set; }
            public int DisplayedDays { get; set; }
        }
    }
}
