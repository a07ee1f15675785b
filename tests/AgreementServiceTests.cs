/*
 * Exercises the four endpoints end to end through an in-memory test host, each test on its own
 * temporary SQLite file. xUnit builds a new instance for each test, so the constructor creates a
 * unique database and starts the host, which lays out the schema. It then seeds three definitions
 * in the groups signup and profile, plus two translations of definition 1. Tests post JSON through
 * Post, the helpers fix the user to u1, and Query reads the file directly for what the endpoints
 * do not expose.
 */
namespace Dordenor.Video.Agreements.Tests
{
    using System;
    using System.Collections.Generic;
    using System.IO;
    using System.Linq;
    using System.Net.Http;
    using System.Net.Http.Json;
    using System.Threading.Tasks;
    using global::Dordenor.Video.Agreements.Messages;
    using Microsoft.AspNetCore.Hosting;
    using Microsoft.AspNetCore.Mvc.Testing;
    using Microsoft.Data.Sqlite;
    using Xunit;

    /// <summary>
    /// Calls the back end as it starts, on a temporary database seeded with the definitions of two groups.
    /// </summary>
    public class AgreementServiceTests : IDisposable
    {
        private readonly string database = Path.Combine(Path.GetTempPath(), Guid.NewGuid() + ".db");
        private readonly WebApplicationFactory<Program> factory;
        private readonly HttpClient client;

        public AgreementServiceTests()
        {
            // Overrides the connection string before the host starts, so Main lays out the schema
            // in this test's file rather than in the configured one.
            factory = new WebApplicationFactory<Program>().WithWebHostBuilder(
                builder => builder.UseSetting("ConnectionStrings:Agreements", "Data Source=" + database));
            client = factory.CreateClient();
            // Seeding must follow CreateClient, because creating the client starts the host and
            // only then do the tables exist. The fr translation has a NULL name to exercise the
            // name fallback.
            Query("INSERT INTO AgreementDefinitions (Id, Name, Codename, Type, Rule, GroupName, GroupCodename) VALUES"
                + " (1, 'Terms', 'terms', 2, 1, 'Sign-up', 'signup'), (2, 'News', 'news', 0, 0, 'Sign-up', 'signup'),"
                + " (3, 'Ads', 'ads', 1, 0, 'Profile', 'profile');"
                + " INSERT INTO AgreementDefinitionTranslations (DefinitionId, Language, Name, Text) VALUES"
                + " (1, 'de', 'Bedingungen', 'Text de'), (1, 'fr', NULL, 'Texte fr');");
        }

        [Fact]
        public async Task SetUserAgreementIsReadBackThroughGetUserAgreements()
        {
            SetUserAgreementResponse set = await Post<SetUserAgreementResponse>("SetUserAgreement",
                new SetUserAgreementArgs { UserToken = "u1", AgreementDefinitionId = 1, ValueToSet = true, Ip = "127.0.0.1" });
            UserAgreementResult result = Assert.Single(await GetUserAgreements("signup"));

            Assert.True(set.IsSuccess);
            Assert.Equal((1, true, "127.0.0.1"), (result.DefinitionId, result.Value, result.LastChangeIp));
            // LastChangeDate comes from the server clock, so the test checks only that it is
            // present.
            Assert.NotNull(result.LastChangeDate);
        }

        [Fact]
        public async Task SetUserAgreementsStoresEachDefinitionReplacingEarlierValues()
        {
            // Value true is stored first so that the batch call has something to replace.
            await Post<SetUserAgreementResponse>("SetUserAgreement",
                new SetUserAgreementArgs { UserToken = "u1", AgreementDefinitionId = 1, ValueToSet = true });
            SetUserAgreementsResponse set = await SetUserAgreements(false, (1, false), (2, true));

            Assert.True(set.IsSuccess);
            // Results are ordered by definition Id, giving 1 then 2: false from the replacement
            // and true from the new row.
            Assert.Equal(new bool?[] { false, true }, (await GetUserAgreements("signup")).Select(result => result.Value));
        }

        [Fact]
        public async Task GetUserAgreementsGivesOnlyTheGroupAskedWithDetailsAndTranslations()
        {
            // Definition 3 is in profile, so only definition 1 comes back for signup, even though
            // the user has two rows.
            await SetUserAgreements(false, (3, true), (1, true));
            UserAgreementResult result = Assert.Single(await GetUserAgreements("signup"));

            Assert.Equal(("Terms", "terms", AgreementType.Terms, AgreementRule.Required, "Sign-up"),
                (result.DefinitionName, result.DefinitionCodename, result.DefinitionType, result.DefinitionRule, result.GroupName));
            // fr maps to Terms because its translated name is NULL and falls back to the
            // definition name.
            Assert.Equal(new Dictionary<string, string> { ["de"] = "Bedingungen", ["fr"] = "Terms" }, result.DefinitionNameTranslations);
            Assert.Equal(new Dictionary<string, string> { ["de"] = "Text de", ["fr"] = "Texte fr" }, result.Translations);
            // u2 has no rows, so the group yields nothing even though definition 3 exists.
            Assert.Empty(await GetUserAgreements("profile", "u2"));
        }

        [Fact]
        public async Task GetAgreementsListsTheGroupsDefinitionsWithoutValues()
        {
            await SetUserAgreements(false, (1, true));
            GetAgreementsResponse response = await Post<GetAgreementsResponse>("GetAgreements", new GetAgreementsArgs { GroupCodename = "signup" });

            Assert.Equal(new[] { 1, 2 }, response.Agreements.Select(agreement => agreement.DefinitionId));
            // GetAgreements never reads user values, so the value set above does not appear.
            Assert.All(response.Agreements, agreement => Assert.Null(agreement.Value));
        }

        [Fact]
        public async Task SetUserAgreementsWithAnUnknownIdAnswersAgreementsMissingAndStoresNothing()
        {
            SetUserAgreementsResponse set = await SetUserAgreements(false, (1, true), (99, true));

            // Error responses still arrive with a success HTTP status; otherwise Post would throw
            // before this assert.
            Assert.Equal((false, 10750, "agreements_missing"), (set.IsSuccess, set.ErrorCode, set.ErrorKey));
            Assert.Contains("99", set.ErrorMessage);
            // Definition 1 was valid, yet it is absent because the whole batch is refused.
            Assert.Empty(await GetUserAgreements("signup"));
        }

        [Fact]
        public async Task HistoryIsWrittenWithLogHistoryOnly()
        {
            await SetUserAgreements(true, (1, true));
            await SetUserAgreements(false, (2, true));

            // Only the first call logs, so exactly one history row results; the stored Value true
            // reads back as 1, and the comment comes from the helper.
            Assert.Equal("1|1|signed up", Query("SELECT group_concat(DefinitionId || '|' || Value || '|' || Comment) FROM UserAgreementHistory"));
        }

        public void Dispose()
        {
            client.Dispose();
            factory.Dispose();
            // Pooled connections can keep the database file open, so they are released before the
            // file is deleted.
            SqliteConnection.ClearAllPools();
            File.Delete(database);
        }

        /// <summary>
        /// Every batch is for user u1 with the comment "signed up", which the history test checks.
        /// </summary>
        private Task<SetUserAgreementsResponse> SetUserAgreements(bool logHistory, params (int Id, bool Value)[] agreements)
        {
            return Post<SetUserAgreementsResponse>("SetUserAgreements", new SetUserAgreementsArgs
            {
                UserToken = "u1",
                UserAgreementsToSet = agreements.Select(a => new UserAgreementToSet { AgreementDefinitionId = a.Id, ValueToSet = a.Value }).ToArray(),
                LogHistory = logHistory,
                ChangeComment = "signed up"
            });
        }

        private async Task<List<UserAgreementResult>> GetUserAgreements(string group, string userToken = "u1")
        {
            GetUserAgreementsArgs args = new GetUserAgreementsArgs { UserToken = userToken, GroupCodename = group };
            return (await Post<GetUserAgreementsResponse>("GetUserAgreements", args)).UserAgreements;
        }

        private async Task<T> Post<T>(string method, object args)
        {
            HttpResponseMessage response = await client.PostAsJsonAsync("/" + method, args);
            response.EnsureSuccessStatusCode();
            return await response.Content.ReadFromJsonAsync<T>();
        }

        /// <summary>
        /// Runs any SQL on its own connection and returns the first column of the first row; for
        /// the seeding inserts that result is ignored.
        /// </summary>
        private object Query(string sql)
        {
            using (SqliteConnection connection = new SqliteConnection("Data Source=" + database))
            {
                connection.Open();
                SqliteCommand command = connection.CreateCommand();
                command.CommandText = sql;
                return command.ExecuteScalar();
            }
        }
    }
}
