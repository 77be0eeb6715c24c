/*
 * Produces an encrypted API key for the caller. The current web user's own key takes priority, and
 * the company's key is used only when the user has none. The chosen key is encrypted with the
 * injected encryptor and returned as Base64 text. An unknown company or a blank company key raises
 * ArgumentException.
 */
using System;
using System.Linq;
using System.Web;
using Calvanex.Domain.Catalogue.Security;
using Calvanex.Domain.LearningCenter.Entities;
using JALNOTIX.Core.Security;
using Calvanex.I18N;
using JALNOTIX.Core.Data;

namespace Calvanex.Domain.Exam.NHibernate
{
    public class DefaultRosMinTrudApiKeyService : IRosMinTrudApiKeyService
    {
        private readonly IUserRepository _userRepository;
        private readonly IRepository<Company, int> _companyRepository;
        private readonly RosMinTrudPackageEncryptor _encryptor;

        public DefaultRosMinTrudApiKeyService(IUserRepository userRepository, IRepository<Company, int> companyRepository,
            RosMinTrudPackageEncryptor encryptor)
        {
            _userRepository = userRepository;
            _companyRepository = companyRepository;
            _encryptor = encryptor;
        }


        public string GetEncryptedApiKey(int companyId)
        {
            // Relies on HttpContext.Current, so it works only while handling a web request;
            // outside one the context is null and this line throws.
            string userName = HttpContext.Current.User.Identity.Name;

            var user = _userRepository.GetByLogin(userName, true);

            // When the user has a key, the companyId argument is never checked.
            if (!string.IsNullOrWhiteSpace(user.RosMinTrudApiKey))
            {
                return FetchEncryptedApiKey(user.RosMinTrudApiKey);
            }
            
            var company = _companyRepository.FirstOrDefault(c => c.Id == companyId);

            if (company is null)
            {
                throw new ArgumentException($"Company [{companyId}] does not exists.");
            }

            if (string.IsNullOrWhiteSpace(company.RosMinTrudApiKey))
            {
                // The message comes from a localized resource rather than literal text.
                throw new ArgumentException(global::Calvanex.I18N.Domain.Company.FieldRosMinTrudApiKeyIsRequired);
            }
            
            return FetchEncryptedApiKey(company.RosMinTrudApiKey);
        }

        private string FetchEncryptedApiKey(string rosMinTrudApiKey)
        {
            // The key's UTF-8 bytes are encrypted, and Base64 turns the binary result into a
            // string.
            return Convert.ToBase64String(
                    _encryptor.Encrypt(System.Text.Encoding.UTF8.GetBytes(rosMinTrudApiKey)));
        }
    }
}
