/*
 * Renders a mass-delete table action as a JavaScript constructor call string. The URL, confirm
 * text and label are fixed at construction, and the optional settings are assigned through
 * properties before ToString runs. ToString adds only the non-blank options to an object literal
 * passed as the fifth argument. The fourth argument is always null.
 */
using System.Collections.Generic;
using System.Linq;
using System.Web;
using System.Web.UI;
using Calvanex.Core.Mvc;

namespace Calvanex.UI.Helpers
{
    public class MassDeleteAction : TableAction
    {
        /// <summary>
        /// Placed inside single quotes without encoding.
        /// </summary>
        public string DeleteUrl { get; private set; }
        public string Confirm { get; private set; }
        public string Text { get; private set; }

        public bool Disabled { get; set; }

        public MassDeleteAction(string deleteUrl, string confirm, string text)
        {
            DeleteUrl = deleteUrl;
            Confirm = confirm;
            Text = text;
        }

        public string MessageIfNothingSelected { get; set; }

        public string SuccessMessage { get; set; }
        /// <summary>
        /// Inserted unquoted, so it must be a JavaScript expression.
        /// </summary>
        public string Notification { get; set; }

        /// <summary>
        /// Quoted but not encoded.
        /// </summary>
        public string ConfirmModalId { get; set; }

        public override string ToString()
        {
            Dictionary<string, string> options = new Dictionary<string, string>();
            // Unlike CustomTableAction, the disabled key appears only when true.
            if (Disabled) options["disabled"] = "true";
            if (!string.IsNullOrWhiteSpace(MessageIfNothingSelected)) options["msgifzeroselected"] = string.Format("'{0}'", HttpUtility.JavaScriptStringEncode(MessageIfNothingSelected));
            if (!string.IsNullOrWhiteSpace(SuccessMessage)) options["successMessage"] = string.Format("'{0}'", HttpUtility.JavaScriptStringEncode(SuccessMessage));
            if (!string.IsNullOrWhiteSpace(Notification)) options["notification"] = string.Format("{0}", Notification);
            if (!string.IsNullOrWhiteSpace(ConfirmModalId)) options["confirmModalId"] = string.Format("'{0}'", ConfirmModalId);

            // Doubled braces are literal braces in the format string; with no options set the
            // result is {}.
            var opts = string.Format("{{{0}}}", string.Join(",", options.Select(p => string.Format("{0}:{1}", p.Key, p.Value))));
            return string.Format("new MassDeleteAction('{0}', {1}, '{2}', null, {3})",
                DeleteUrl,
                string.IsNullOrEmpty(Confirm) ? "null" : "'" + HttpUtility.JavaScriptStringEncode(Confirm) + "'",
                HttpUtility.JavaScriptStringEncode(Text),
                opts);
        }
    }
}
