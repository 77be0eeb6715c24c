/*
 * Returns an encrypted API key string for a company id.
 */
namespace Calvanex.Domain.Exam.NHibernate
{
    public interface IRosMinTrudApiKeyService
    {
        string GetEncryptedApiKey(int companyId);
    }
}
