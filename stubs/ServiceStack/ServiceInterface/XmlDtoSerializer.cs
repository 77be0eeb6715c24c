// Part of the ServiceStack v3 stand-in, written for this back end: the XML form of request and
// response DTOs (DataContractSerializer), shared by XmlServiceClient and the /api/ host, and the
// error DTO both sides exchange.
using System;
using System.IO;
using System.Runtime.Serialization;

namespace ServiceStack.ServiceInterface
{
    internal static class XmlDtoSerializer
    {
        public static void Serialize(object dto, Type type, Stream stream)
        {
            new DataContractSerializer(type).WriteObject(stream, dto);
        }

        public static object Deserialize(Type type, Stream stream)
        {
            return new DataContractSerializer(type).ReadObject(stream);
        }
    }

    /// <summary>Body of an error answer: the exception's type name, message and stack trace.</summary>
    [DataContract(Namespace = "")]
    public class ErrorResponse
    {
        [DataMember(Order = 1)] public string ErrorCode { get; set; }
        [DataMember(Order = 2)] public string Message { get; set; }
        [DataMember(Order = 3)] public string StackTrace { get; set; }
    }
}
