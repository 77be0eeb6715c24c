/*
 * Serves paged user searches over LDAP from stored results. Each request is reduced to a hash of
 * its filter fields, its seed and the whole scheme, including the decrypted password. An LDAP
 * search stores one JSON claims record per valid entry under that hash. Pages are then read from
 * the repository with hiding, sorting and skip/take applied there. A request without a seed gets a
 * new one, which forces a fresh LDAP search. Later requests that send the same seed back are
 * answered from stored records. Entries are filtered in memory by lock state, required attributes
 * and, when the filter cannot do it, explicit ids.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using System.Threading.Tasks;
using Blake2Fast;
using Newtonsoft.Json;
using Calvanex.Auth.Domain.Ldap.Entities;
using Calvanex.Auth.Domain.Ldap.Exceptions;
using Calvanex.Auth.Domain.Ldap.Factories;
using Calvanex.Auth.Domain.Ldap.Factories.Claims;
using Calvanex.Auth.Domain.Ldap.Factories.Filters;
using Calvanex.Auth.Domain.Ldap.Repositories;
using Calvanex.Auth.Domain.Ldap.Services.Searchers;
using Novell.Directory.Ldap;

namespace Calvanex.Auth.Domain.Ldap.Implementations.Services.Searchers;

public class DefaultLdapUsersVirtualSearcher : ILdapUsersVirtualSearcher
{
    public DefaultLdapUsersVirtualSearcher(
        ILdapAccessorFactory ldapAccessorFactory,

        ILdapUserClaimsFactory ldapUserClaimsFactory,
        ILdapUsersFilterFactory ldapUsersFilterFactory,

        ILdapUserSearchResultRecordFactory ldapLdapUserSearchResultRecordFactory,
        ILdapUserSearchResultRecordRepository ldapUserSearchResultRecordRepository)
    {
        _ldapAccessorFactory = ldapAccessorFactory;

        _ldapUserClaimsFactory = ldapUserClaimsFactory;
        _ldapUsersFilterFactory = ldapUsersFilterFactory;

        _ldapUserSearchResultRecordRepository = ldapUserSearchResultRecordRepository;
        _ldapLdapUserSearchResultRecordFactory = ldapLdapUserSearchResultRecordFactory;
    }

    public async Task<LdapUsersVirtualSearchResponse> SearchAsync(LdapUsersVirtualSearchRequest request)
    {
        (string requestHash, bool makeSeed) = MakeSeedIfNeededAndMakeRequestHash(request);

        // A new seed gives a hash that has nothing stored yet, so LDAP is searched before the
        // first read.
        if (makeSeed)
        {
            await SearchByLdapAndStoreAsync(requestHash, request);
        }

        (int count, var selectedRecordsClaims) = await _ldapUserSearchResultRecordRepository.GetUsersClaimsAsync(
            requestHash,
            request.HideIncorrect,
            request.SortField,
            request.SortAsc,
            request.Skip,
            request.Take);

        var response = new LdapUsersVirtualSearchResponse
        {
            UsersClaims = new List<IReadOnlyDictionary<string, LdapClaim>>(),
            Seed = request.Seed
        };

        // A fresh search that stored nothing returns an empty list with the new seed, and
        // TotalCount is left at its default.
        if (count == 0 && selectedRecordsClaims.Count == 0 && makeSeed)
        {
            return response;
        }

        // Records exist but the page is empty, which means Skip is past the end; only the total is
        // reported.
        if (count > 0 && selectedRecordsClaims.Count == 0)
        {
            response.TotalCount = count;
            return response;
        }

        // A seed was sent but nothing is stored under its hash, so the LDAP search runs again and
        // the same page is read once more.
        if (selectedRecordsClaims.Count == 0)
        {
            await SearchByLdapAndStoreAsync(requestHash, request);

            // Search for batch of wire stored candidates with predefined sorting and filtering 
            // and parse stored Json in memory

            (count, selectedRecordsClaims) = await _ldapUserSearchResultRecordRepository.GetUsersClaimsAsync(
                requestHash,
                request.HideIncorrect,
                request.SortField,
                request.SortAsc,
                request.Skip,
                request.Take);
        }

        // Each stored record is JSON that deserializes back into a claims dictionary, in the order
        // the repository returned.
        foreach (string recordClaims in selectedRecordsClaims)
        {
            response.UsersClaims.Add(
                JsonConvert.DeserializeObject<IReadOnlyDictionary<string, LdapClaim>>(recordClaims));
        }

        response.TotalCount = count;
        
        return response;
    }

    /// <summary>
    /// Reads LDAP in batches through the accessor and, for each batch, filters the entries, builds
    /// claims and records keyed by requestHash, then stores them. Records from all batches end up
    /// under the same hash.
    /// </summary>
    private async Task SearchByLdapAndStoreAsync(string requestHash, LdapUsersVirtualSearchRequest request)
    {
      // Direct search users by batches and store records (scheme, requestHash, userClaimsJson) in wire db 

      using LdapAccessor accessor = await _ldapAccessorFactory.MakeAsync(request.Scheme);

      // Only identity attributes are requested when TakeIdentity is set; otherwise null is passed
      // and the accessor decides which attributes come back.
      string[]? requestedAttributes = request.TakeIdentity ? MakeIdentityRequestedAttributes(request.Scheme) : null;
      (string filter, bool needToManualIdsFilter) 
          = _ldapUsersFilterFactory.Make(request);

      // needToManualIdsFilter comes from the filter factory and tells IsValid to match entry GUIDs
      // against request.Ids itself.
      await foreach (var records in accessor.BatchSearchAsync(filter, requestedAttributes))
      {
          List<LdapUserSearchResultRecord>? batch = records
              .Where(e => IsValid(e, request, needToManualIdsFilter)) // STRICT LDAP SCHEME EXECUTION
              .Select(e => _ldapUserClaimsFactory.Make(e, request.TakeIdentity, request.Scheme))
              .Select(userClaims =>
                  _ldapLdapUserSearchResultRecordFactory.Make(requestHash, userClaims, request.Scheme))
              .ToList();
          // A batch can be empty when every entry fails validation, and it is still passed to
          // AddAsync.
          await _ldapUserSearchResultRecordRepository.AddAsync(batch);
      }
    }

    /// <summary>
    /// The GUID, login and lock field names are always added. The name fields are added only when
    /// set, so HasNames and the claims factory have what they need.
    /// </summary>
    private static string[] MakeIdentityRequestedAttributes(LdapAuthScheme scheme)
    {
        var requested = new HashSet<string>
        {
            scheme.ObjectGuidField,
            scheme.LoginField,
            scheme.IsLockedField
        };

        // IMPORTANT: to validate login / lock when full name trying restore session
        var names = new[]
        {
            scheme.FullNameField,
            scheme.SurnameField,
            scheme.NameField,
            scheme.GivenNameField
        };
        foreach (string name in names)
        {
            if (!string.IsNullOrWhiteSpace(name))
            {
                requested.Add(name);
            }
        }

        return requested.ToArray();
    }

    /// <summary>
    /// The generated seed is written back into the request before the response copies request.Seed,
    /// so the caller receives it and can send it back for later pages.
    /// </summary>
    private static (string, bool) MakeSeedIfNeededAndMakeRequestHash(LdapUsersVirtualSearchRequest request)
    {
        bool makeSeed = string.IsNullOrWhiteSpace(request.Seed);
        if (makeSeed)
        {
            request.Seed = Guid.NewGuid().ToString();
        }

        return (MakeRequestHash(request), makeSeed);
    }

    /// <summary>
    /// A 16-byte Blake2s digest is formatted by BitConverter as "xx-xx-…"; removing the dashes and
    /// lowercasing gives a 32-character hex key. Any change to a request field or a scheme field,
    /// the password included, yields a different key and so a fresh search.
    /// </summary>
    private static string MakeRequestHash(LdapUsersVirtualSearchRequest request)
    {
        var requestHasher = Blake2s.CreateIncrementalHasher(16);
        requestHasher.Update(FetchBytes(request.Filter));
        requestHasher.Update(FetchBytes(request.Login));
        requestHasher.Update(FetchBytes(request.Name));
        requestHasher.Update(request.TakeIdentity);
        requestHasher.Update(FetchBytes(request.IdsString)); // Concrete Ids request
        requestHasher.Update(FetchBytes(request.Seed));

        requestHasher.Update(FetchBytes(request.Scheme.Name));
        requestHasher.Update(FetchBytes(request.Scheme.ServerName));
        requestHasher.Update(request.Scheme.ServerPort);
        requestHasher.Update(FetchBytes(request.Scheme.BaseDN));
        requestHasher.Update(FetchBytes(request.Scheme.GroupDN));
        requestHasher.Update(FetchBytes(request.Scheme.Login));
        requestHasher.Update(FetchBytes(request.Scheme.FetchDecryptedPassword()));
        requestHasher.Update(FetchBytes(request.Scheme.ObjectGuidField));
        requestHasher.Update(FetchBytes(request.Scheme.LoginField));
        requestHasher.Update(FetchBytes(request.Scheme.FullNameField));
        requestHasher.Update(FetchBytes(request.Scheme.SurnameField));
        requestHasher.Update(FetchBytes(request.Scheme.NameField));
        requestHasher.Update(FetchBytes(request.Scheme.GivenNameField));
        requestHasher.Update(FetchBytes(request.Scheme.IsLockedField));
        requestHasher.Update(FetchBytes(request.Scheme.CompanyField));
        requestHasher.Update(FetchBytes(request.Scheme.PlacementField));
        requestHasher.Update(FetchBytes(request.Scheme.ProfessionField));
        requestHasher.Update(FetchBytes(request.Scheme.EmailField));
        requestHasher.Update(FetchBytes(request.Scheme.NumberField));
        requestHasher.Update(FetchBytes(request.Scheme.SnilsField));
        requestHasher.Update(FetchBytes(request.Scheme.BirthdayField));
        requestHasher.Update(FetchBytes(request.Scheme.LocaleField));
        requestHasher.Update(request.Scheme.IsPublic);
        requestHasher.Update(request.Scheme.IsEnabled);
        requestHasher.Update(request.Scheme.UseSsl);
        requestHasher.Update(request.Scheme.ImportOnlyActiveUsers);
        requestHasher.Update(request.Scheme.SyncFieldBitMask);

        // Scope and node id are hashed as their text forms.
        requestHasher.Update(FetchBytes(request.Scheme.Scope.ToString()));
        requestHasher.Update(FetchBytes(request.Scheme.CalvanexNodeId.ToString()));

        return BitConverter.ToString(requestHasher.Finish()).Replace("-", string.Empty).ToLower();
    }

    /// <summary>
    /// Null, empty and whitespace-only strings all give zero bytes, so they hash the same.
    /// </summary>
    private static byte[] FetchBytes(string? content)
    {
        return string.IsNullOrWhiteSpace(content) ? Array.Empty<byte>() : Encoding.UTF8.GetBytes(content);
    }

    /// <summary>
    /// Checks run in this order: an optional lock check, then the required GUID, name and login
    /// attributes, and last the optional id match. The lock check applies only when a lock field is
    /// mapped, the entry has it, and ImportOnlyActiveUsers is set.
    /// </summary>
    private static bool IsValid(LdapEntry? ldapEntry, LdapUsersVirtualSearchRequest request, bool needToManualIdsFilter)
    {
        LdapAttributeSet attributeSet = ldapEntry.GetAttributeSet();

        // Beside login data needed by claim factory

        // Avoid locked user in case of search by not existing in request groups
        if (!string.IsNullOrWhiteSpace(request.Scheme.IsLockedField)
            && attributeSet.ContainsKey(request.Scheme.IsLockedField)
            && request.Scheme.ImportOnlyActiveUsers
            && !IsUnLocked(ldapEntry.GetAttribute(request.Scheme.IsLockedField)))
        {
            return false;
        }

        if (!attributeSet.ContainsKey(request.Scheme.ObjectGuidField))
        {
            return false;
        }

        if (!HasNames(request.Scheme, attributeSet))
        {
            return false;
        }

        if (!attributeSet.ContainsKey(request.Scheme.LoginField))
        {
            return false;
        }

        if (!needToManualIdsFilter)
        {
            return true;
        }

        // The GUID is built from the attribute's raw bytes; the Guid constructor requires exactly
        // 16 of them.
        var guid = new Guid(ldapEntry.GetAttribute(request.Scheme.ObjectGuidField).ByteValue);
        return request.Ids.Contains(guid);
    }


    /// <summary>
    /// If a full-name field is mapped, only that attribute is required. Otherwise both surname and
    /// name must be present, and the given name is never checked.
    /// </summary>
    private static bool HasNames(LdapAuthScheme scheme, LdapAttributeSet attributeSet)
    {
        if (!string.IsNullOrWhiteSpace(scheme.FullNameField))
        {
            if (!attributeSet.ContainsKey(scheme.FullNameField))
            {
                return false;
            }
        }
        else if (!attributeSet.ContainsKey(scheme.SurnameField)
                 || !attributeSet.ContainsKey(scheme.NameField))
        {
            return false;
        }

        return true;
    }

    /// <summary>
    /// A blank value or exactly "FALSE" counts as unlocked, and exactly "TRUE" counts as locked.
    /// The match is case-sensitive, so "false" falls through to the integer parse and throws. Any
    /// other value is parsed as an integer and is locked when bit 1 is set: 512 is unlocked, while
    /// 514 (512 + 2) is locked.
    /// </summary>
    private static bool IsUnLocked(LdapAttribute? lockAttribute)
    {
        string value = lockAttribute?.StringValue ?? string.Empty;

        if (string.IsNullOrWhiteSpace(value))
        {
            return true;
        }

        if (value == "FALSE")
        {
            return true;
        }

        if (value == "TRUE")
        {
            return false;
        }

        var bits = MakeBitArray(value);

        return !bits[1];
    }

    /// <summary>
    /// Bits are read from BitConverter bytes, which are little-endian on the usual platforms, and
    /// BitArray index 0 is the lowest bit. For 514 the bytes are 02 02 00 00, so index 1 is true.
    /// Text that is not an integer throws and stops the whole LDAP search.
    /// </summary>
    private static BitArray MakeBitArray(string str)
    {
        if (!int.TryParse(str, out int number))
        {
            throw new ApplicationException($"Can not parse [{str}].");
        }

        return new BitArray(BitConverter.GetBytes(number));
    }

    private readonly ILdapAccessorFactory _ldapAccessorFactory;

    private readonly ILdapUserClaimsFactory _ldapUserClaimsFactory;
    private readonly ILdapUsersFilterFactory _ldapUsersFilterFactory;

    private readonly ILdapUserSearchResultRecordRepository _ldapUserSearchResultRecordRepository;
    private readonly ILdapUserSearchResultRecordFactory _ldapLdapUserSearchResultRecordFactory;
}
