/*
 * Delegate type that receives a PWorkerRequestBase for end-of-request handling.
 */
namespace JALNOTIX.Core.Web.Hosting.PHttp
{
    public delegate void EndOfRequestHandler( PWorkerRequestBase request);
}
