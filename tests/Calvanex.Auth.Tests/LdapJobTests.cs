/*
 * Drives the LDAP jobs of the shared service and checks their JSON answers: success flags,
 * directory claims, group lists, paged user searches and the numeric errorCode that each kind of
 * failure gives. Most calls go through Authenticate, which encrypts the password as a caller
 * would. Groups and Logins pull values out of the claim shape. One test writes rows straight into
 * PostgreSQL to watch the service's background removal.
 */
using System.Text.Json.Nodes;
using Npgsql;
using Xunit;

namespace Calvanex.Auth.Tests
{
    /// <summary>
    /// The LDAP jobs of api/ldap over HTTP, against the test directory in slapd.
    /// </summary>
    [Collection("auth service")]
    public class LdapJobTests
    {
        private const string Engineers = "cn=Engineers,ou=groups,dc=calvanex,dc=test";
        private const string Operators = "cn=Operators,ou=groups,dc=calvanex,dc=test";
        private readonly AuthService _service;

        public LdapJobTests(AuthService service)
        {
            _service = service;
        }

        [Fact]
        public void Apply_stores_the_scheme_that_passes_its_test_login_and_refuses_bad_ones()
        {
            // A new node keeps this test apart from the schemes the fixture applied for NodeId, so
            // the codes below depend only on this node's state.
            var node = Guid.NewGuid();
            // Each failed apply changes one input of the good scheme. The test expects 5 for a
            // wrong user password, 4 for a wrong reader password and 7 for a base DN absent from
            // the directory.
            var wrongPassword = _service.Post("api/ldap/schemes/apply", new { Scheme = AuthService.Scheme("Administration", node), TestAuthenticationLogin = "alice", TestAuthenticationPassword = AuthService.Encrypt("wrong") });
            Assert.Equal(5, wrongPassword["errorCode"]!.GetValue<int>());
            var wrongAccount = _service.Post("api/ldap/schemes/apply", new { Scheme = AuthService.Scheme("Administration", node, readerPassword: "wrong"), TestAuthenticationLogin = "alice", TestAuthenticationPassword = AuthService.Encrypt("Alice-pass-1") });
            Assert.Equal(4, wrongAccount["errorCode"]!.GetValue<int>());
            var noBase = _service.Post("api/ldap/schemes/apply", new { Scheme = AuthService.Scheme("Administration", node, baseDn: "ou=nothing,dc=calvanex,dc=test"), TestAuthenticationLogin = "alice", TestAuthenticationPassword = AuthService.Encrypt("Alice-pass-1") });
            Assert.Equal(7, noBase["errorCode"]!.GetValue<int>());
            // Getting 6 after the three refusals shows that none of them stored a scheme for the
            // node.
            Assert.Equal(6, Authenticate("alice", "Alice-pass-1", "Administration", node)["errorCode"]!.GetValue<int>());

            var applied = _service.Post("api/ldap/schemes/apply", new { Scheme = AuthService.Scheme("Administration", node), TestAuthenticationLogin = "alice", TestAuthenticationPassword = AuthService.Encrypt("Alice-pass-1") });
            Assert.True(applied["success"]!.GetValue<bool>(), applied.ToJsonString());
            // bob logs in although alice was the test login, so the stored scheme serves other
            // users of the directory too.
            Assert.True(Authenticate("bob", "Bob-pass-1", "Administration", node)["success"]!.GetValue<bool>());

            // After removal the node is back to 6. Removing a scope that does not exist gives 2,
            // the same code that authenticate gives for an unknown scope.
            Assert.True(_service.Post("api/ldap/schemes/remove", new { Scope = "Administration", CalvanexNodeId = node })["success"]!.GetValue<bool>());
            Assert.Equal(6, Authenticate("bob", "Bob-pass-1", "Administration", node)["errorCode"]!.GetValue<int>());
            Assert.Equal(2, _service.Post("api/ldap/schemes/remove", new { Scope = "Nowhere", CalvanexNodeId = node })["errorCode"]!.GetValue<int>());
        }

        [Fact]
        public void Authenticate_gives_the_directory_claims_of_a_user_with_the_right_password()
        {
            var exam = Authenticate("bob", "Bob-pass-1", "ExamOrPreparation", _service.NodeId);
            Assert.True(exam["success"]!.GetValue<bool>(), exam.ToJsonString());
            // Claims come back keyed by attribute name, each with its value under stringValue, and
            // DN is one of them.
            Assert.Equal("cn=Bob Jones,ou=people,dc=calvanex,dc=test", exam["claims"]!["DN"]!["stringValue"]!.GetValue<string>());
            Assert.Equal("bob@calvanex.test", exam["claims"]!["mail"]!["stringValue"]!.GetValue<string>());
            // A second login of the exam scope takes its connection from the pool.
            Assert.True(Authenticate("bob", "Bob-pass-1", "ExamOrPreparation", _service.NodeId)["success"]!.GetValue<bool>());

            var administration = Authenticate("alice", "Alice-pass-1", "Administration", _service.NodeId);
            Assert.True(administration["success"]!.GetValue<bool>(), administration.ToJsonString());
            // alice is in both groups. Groups sorts the list, so this check holds whatever order
            // the directory returns.
            Assert.Equal(new[] { Engineers, Operators }, Groups(administration));
        }

        [Fact]
        public void Authenticate_refuses_wrong_passwords_unknown_logins_and_bad_requests()
        {
            // A wrong password and an unknown login both give 5, so the answer does not tell which
            // of the two failed.
            Assert.Equal(5, Authenticate("bob", "Alice-pass-1", "ExamOrPreparation", _service.NodeId)["errorCode"]!.GetValue<int>());
            Assert.Equal(5, Authenticate("nobody", "Bob-pass-1", "ExamOrPreparation", _service.NodeId)["errorCode"]!.GetValue<int>());
            // A computer account is no user.
            Assert.Equal(5, Authenticate("ws01", "Bob-pass-1", "Administration", _service.NodeId)["errorCode"]!.GetValue<int>());
            // Leaving out Password gives 1, and an unknown scope name gives 2.
            Assert.Equal(1, _service.Post("api/ldap/authenticate", new { Login = "bob", Scope = "Administration", CalvanexNodeId = _service.NodeId })["errorCode"]!.GetValue<int>());
            Assert.Equal(2, Authenticate("bob", "Bob-pass-1", "Everywhere", _service.NodeId)["errorCode"]!.GetValue<int>());
        }

        [Fact]
        public void Groups_lists_the_groups_whose_member_the_user_is()
        {
            var groups = _service.Post("api/ldap/groups", new { Login = "bob", Scope = "Administration", CalvanexNodeId = _service.NodeId });
            // bob is only in Operators. An unknown login gives 5, and a node with no stored scheme
            // gives 6.
            Assert.Equal(new[] { Operators }, Groups(groups));
            Assert.Equal(5, _service.Post("api/ldap/groups", new { Login = "nobody", Scope = "Administration", CalvanexNodeId = _service.NodeId })["errorCode"]!.GetValue<int>());
            Assert.Equal(6, _service.Post("api/ldap/groups", new { Login = "bob", Scope = "Administration", CalvanexNodeId = Guid.NewGuid() })["errorCode"]!.GetValue<int>());
        }

        [Fact]
        public void Virtual_search_stores_the_active_users_and_pages_them_by_its_seed()
        {
            var scheme = AuthService.Scheme("Administration", _service.NodeId);
            var first = _service.Post("api/ldap/users/search/virtual", new { Scheme = scheme, Take = 1, SortField = "Login", SortAsc = true });
            var result = first["result"]!;
            // totalCount is the size of the whole result, 2, while Take 1 sorted by Login
            // ascending returns only alice.
            Assert.Equal(2, result["totalCount"]!.GetValue<int>());
            Assert.Equal("alice", Logins(result).Single());

            // Sending back the first answer's seed with Skip 1 pages the stored result. The second
            // page therefore holds bob, and the count stays 2.
            var second = _service.Post("api/ldap/users/search/virtual", new { Scheme = scheme, Seed = result["seed"]!.GetValue<string>(), Skip = 1, Take = 5, SortField = "Login", SortAsc = true });
            Assert.Equal(2, second["result"]!["totalCount"]!.GetValue<int>());
            Assert.Equal("bob", Logins(second["result"]!).Single());

            // Name filters on the full name: Jones matches only bob's entry.
            var byName = _service.Post("api/ldap/users/search/virtual", new { Scheme = scheme, Name = "Jones", Take = 5 });
            Assert.Equal("bob", Logins(byName["result"]!).Single());

            // The dictionary is the same object sent in the calls above. Dropping FullNameField
            // from it makes the search fail with 1.
            scheme.Remove("FullNameField");
            Assert.Equal(1, _service.Post("api/ldap/users/search/virtual", new { Scheme = scheme, Take = 5 })["errorCode"]!.GetValue<int>());
        }

        [Fact]
        public void Search_by_login_gives_the_users_claims()
        {
            // The scheme travels in the request body, so a search by login needs nothing stored;
            // the new node shows that.
            var scheme = AuthService.Scheme("ExamOrPreparation", Guid.NewGuid());
            var found = _service.Post("api/ldap/users/search/login", new { Login = "alice", Scheme = scheme });
            Assert.Equal("Alice Smith", found["claims"]!["cn"]!["stringValue"]!.GetValue<string>());
            // objectGUID comes back as Base64 under byteValue. new Guid(byte[]) reads those bytes
            // in .NET's own byte order, and the expected value is written in that order.
            Assert.Equal(new Guid("2e9fcae2-6165-5900-9dcc-61f257d0b87f"), new Guid(Convert.FromBase64String(found["claims"]!["objectGUID"]!["byteValue"]!.GetValue<string>())));
            // An unknown login gives 5, and a request without Scheme gives 1.
            Assert.Equal(5, _service.Post("api/ldap/users/search/login", new { Login = "nobody", Scheme = scheme })["errorCode"]!.GetValue<int>());
            Assert.Equal(1, _service.Post("api/ldap/users/search/login", new { Login = "alice" })["errorCode"]!.GetValue<int>());
        }

        [Fact]
        public void Old_search_results_are_removed_in_the_background()
        {
            // A unique hash keeps these two rows apart from any others. The quoted identifiers
            // match the table's case-sensitive names.
            var hash = "test-" + Guid.NewGuid().ToString("N");
            using var connection = new NpgsqlConnection(AuthService.PgConnection);
            connection.Open();
            using (var insert = new NpgsqlCommand(@"INSERT INTO olimpauth.""LdapUserSearchResultRecords"" (""RequestHash"", ""Claims"", ""FullName"", ""Login"", ""IsIncorrect"", ""CreatedBy"") VALUES (@hash, '{}', '', '', false, @old), (@hash, '{}', '', '', false, @now)", connection))
            {
                insert.Parameters.AddWithValue("hash", hash);
                // One row is three hours old and the other is new; the test expects only the old
                // one to be removed.
                insert.Parameters.AddWithValue("old", DateTime.Now.AddHours(-3));
                insert.Parameters.AddWithValue("now", DateTime.Now);
                insert.ExecuteNonQuery();
            }

            using var count = new NpgsqlCommand(@"SELECT count(*) FROM olimpauth.""LdapUserSearchResultRecords"" WHERE ""RequestHash"" = @hash", connection);
            count.Parameters.AddWithValue("hash", hash);
            // Polls every 250 ms for up to 30 seconds until exactly one of the two rows is left.
            // The final assert reports the count if that never happens.
            var deadline = DateTime.UtcNow.AddSeconds(30);
            while ((long)count.ExecuteScalar()! != 1 && DateTime.UtcNow < deadline) Thread.Sleep(250);
            Assert.Equal(1L, (long)count.ExecuteScalar()!);
        }

        private JsonNode Authenticate(string login, string password, string scope, Guid node)
        {
            // Encrypts the password as the calling program would, then posts it with the login,
            // scope and node.
            return _service.Post("api/ldap/authenticate", new { Login = login, Password = AuthService.Encrypt(password), Scope = scope, CalvanexNodeId = node });
        }

        private static string[] Groups(JsonNode response)
        {
            // Reads the Groups claim's stringValueArray and sorts it, so comparisons do not depend
            // on directory order.
            return response["claims"]!["Groups"]!["stringValueArray"]!.AsArray().Select(g => g!.GetValue<string>()).OrderBy(g => g).ToArray();
        }

        private static IEnumerable<string> Logins(JsonNode result)
        {
            // Takes each user's uid claim, in the order the service returned them.
            return result["usersClaims"]!.AsArray().Select(u => u!["uid"]!["stringValue"]!.GetValue<string>());
        }
    }
}
