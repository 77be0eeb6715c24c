/*
 * Describes one upload for HttpFileService: the target URL, the form name and the whole content in
 * memory. A timeout of 0 keeps the request's default.
 */
using System;

namespace Calvanex.Sink.Domain.ValueObjects
{
    public class SendHttpFileViaNetworkEvent
    {
        public Guid AsyncOperationId { get; set; }

        public string Url { get; set; }

        public string FileName { get; set; }

        public int TimeoutInSeconds { get; set; } = 0;

        public byte[] File { get; set; }

        public string CalvanexNodeName { get; set; }

    }
}
