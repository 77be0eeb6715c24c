/*
 * Wraps JsonConvert.DeserializeObject so that a failure is never thrown. The error is logged with
 * the whole input string, and the method returns default(T): null for reference types and the zero
 * value for value types.
 */
using Newtonsoft.Json;
using Calvanex.Supervisor.Domain;
using System;

namespace Calvanex.Supervisor
{
    using Microsoft.Extensions.Logging;

    public class JsonDeserializerBasedOnNewtonsoft : IDeserializer
    {
        private readonly ILogger _log;

        public JsonDeserializerBasedOnNewtonsoft(ILogger log)
        {
            this._log = log;
        }

        public T Deserialize<T>(string str)
        {
            try
            {
                return JsonConvert.DeserializeObject<T>(str);
            }
            catch (Exception e)
            {
                _log.LogError($"An error has occurred while deserializing [{str}]: [{e}].");
                return default(T);
            }
        }
    }
}
