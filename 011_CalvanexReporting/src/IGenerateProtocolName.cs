/*
 * Builds a protocol name from an optional identifier and returns it through an out parameter.
 */
using System;

namespace Calvanex.Reporting
{
    public interface IGenerateProtocolName
    {
         void GenerateProtocolName(Guid? protNumId, out string protocolName);
    }
}
