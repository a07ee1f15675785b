/*
 * Serves agreement definitions and per-user agreement values from SQLite. Each call opens its own
 * connection through Open and builds every parameterized command through Command. The two setters
 * both go through Set, which checks that every definition exists before it writes any value, all
 * inside one transaction. GetUserAgreements reads the user's rows for one group, then attaches
 * translations with a second query on the same connection; GetAgreements reads only the
 * definitions. Both readers depend on the column order of DefinitionColumns.
 */
namespace Dordenor.Video.Agreements
{
    using System;
    using System.Collections.Generic;
    using System.Linq;
    using global::Dordenor.Common;
    using global::Dordenor.ResourceStrings.Contracts;
    using global::Dordenor.Video.Agreements.Messages;
    using Microsoft.Data.Sqlite;

    /// <summary>
    /// <see cref="IAgreementService"/> over an SQLite database laid out by schema.sql.
    /// </summary>
    public class AgreementService : IAgreementService
    {
        /// <summary>
        /// Column order fixes the reader ordinals 0 to 10 in both GetUserAgreements and
        /// GetAgreements, and the user columns in GetUserAgreements start at 11, so inserting or
        /// moving a column here shifts every index after it.
        /// </summary>
        private const string DefinitionColumns = "d.Id, d.Name, d.Codename, d.Text, d.DocumentUrl, d.DocumentUrlDescription,"
            + " d.Type, d.Rule, d.GroupName, d.GroupCodename, d.ExternalId";

        private readonly string connectionString;

        public AgreementService(string connectionString)
        {
            this.connectionString = connectionString;
        }

        public SetUserAgreementResponse SetUserAgreement(SetUserAgreementArgs args)
        {
            // A single value is wrapped in a one-element array so it goes through the same
            // existence check, transaction and history logic as the batch call.
            UserAgreementToSet[] agreements =
            {
                new UserAgreementToSet { AgreementDefinitionId = args.AgreementDefinitionId, ValueToSet = args.ValueToSet }
            };
            return Set<SetUserAgreementResponse>(args.UserToken, agreements, args.Ip, args.LogHistory, args.ChangeDate, args.ChangeComment);
        }

        public SetUserAgreementsResponse SetUserAgreements(SetUserAgreementsArgs args)
        {
            return Set<SetUserAgreementsResponse>(
                args.UserToken, args.UserAgreementsToSet, args.Ip, args.LogHistory, args.ChangeDate, args.ChangeComment);
        }

        public GetUserAgreementsResponse GetUserAgreements(GetUserAgreementsArgs args)
        {
            GetUserAgreementsResponse response = new GetUserAgreementsResponse();
            using (SqliteConnection connection = Open())
            {
                // Only definitions the user has a row for come back, ordered by Id, so a
                // definition this user never set is absent rather than returned with a default
                // value.
                string sql = "SELECT " + DefinitionColumns + ", u.Value, u.LastChangeIp, u.LastChangeDate FROM UserAgreements u"
                    + " JOIN AgreementDefinitions d ON d.Id = u.DefinitionId"
                    + " WHERE u.UserToken = $userToken AND d.GroupCodename = $groupCodename ORDER BY d.Id";
                using (SqliteDataReader reader = Command(connection, sql,
                    ("$userToken", args.UserToken), ("$groupCodename", args.GroupCodename)).ExecuteReader())
                {
                    while (reader.Read())
                    {
                        // Columns that may be NULL are read with as string, which gives null for
                        // DBNull; the GetString and GetInt32 calls assume their column is never
                        // NULL. Both dictionaries start empty, so a definition without
                        // translations carries empty maps, not null.
                        response.UserAgreements.Add(new UserAgreementResult
                        {
                            DefinitionId = reader.GetInt32(0),
                            DefinitionName = reader.GetString(1),
                            DefinitionCodename = reader.GetString(2),
                            DefinitionText = reader[3] as string,
                            DefinitionDocumentUrl = reader[4] as string,
                            DefinitionDocumentUrlDescription = reader[5] as string,
                            DefinitionType = (AgreementType)reader.GetInt32(6),
                            DefinitionRule = (AgreementRule)reader.GetInt32(7),
                            GroupName = reader[8] as string,
                            GroupCodename = reader.GetString(9),
                            DefinitionExternalId = reader[10] as string,
                            Value = reader.GetBoolean(11),
                            LastChangeIp = reader[12] as string,
                            LastChangeDate = reader.GetFieldValue<DateTimeOffset>(13),
                            DefinitionNameTranslations = new Dictionary<string, string>(),
                            Translations = new TranslationDictionary()
                        });
                    }
                }

                // Keyed by definition Id so the translation pass can find each result;
                // ToDictionary throws if the user has two rows for one definition.
                Dictionary<int, UserAgreementResult> byId = response.UserAgreements.ToDictionary(result => result.DefinitionId);
                // Reads the translations for the whole group, including definitions this user has
                // no row for; the lookup below skips those.
                sql = "SELECT t.DefinitionId, t.Language, t.Name, t.Text FROM AgreementDefinitionTranslations t"
                    + " JOIN AgreementDefinitions d ON d.Id = t.DefinitionId WHERE d.GroupCodename = $groupCodename";
                using (SqliteDataReader reader = Command(connection, sql, ("$groupCodename", args.GroupCodename)).ExecuteReader())
                {
                    while (reader.Read())
                    {
                        if (byId.TryGetValue(reader.GetInt32(0), out UserAgreementResult result))
                        {
                            string language = reader.GetString(1);
                            // A NULL translated name falls back to the untranslated name, so a fr
                            // row with no name on definition Terms gives fr → Terms. A NULL text
                            // adds no Translations entry, so the two maps can have different keys.
                            result.DefinitionNameTranslations[language] = reader[2] as string ?? result.DefinitionName;
                            if (!reader.IsDBNull(3))
                            {
                                result.Translations[language] = reader.GetString(3);
                            }
                        }
                    }
                }
            }

            return response;
        }

        public GetAgreementsResponse GetAgreements(GetAgreementsArgs args)
        {
            GetAgreementsResponse response = new GetAgreementsResponse();
            // Same columns and order as the first query in GetUserAgreements but without the user
            // join, so every definition of the group is listed and no user value is set.
            string sql = "SELECT " + DefinitionColumns + " FROM AgreementDefinitions d WHERE d.GroupCodename = $groupCodename ORDER BY d.Id";
            using (SqliteConnection connection = Open())
            using (SqliteDataReader reader = Command(connection, sql, ("$groupCodename", args.GroupCodename)).ExecuteReader())
            {
                while (reader.Read())
                {
                    response.Agreements.Add(new AgreementResult
                    {
                        DefinitionId = reader.GetInt32(0),
                        DefinitionName = reader.GetString(1),
                        DefinitionCodename = reader.GetString(2),
                        DefinitionText = reader[3] as string,
                        DefinitionDocumentUrl = reader[4] as string,
                        DefinitionDocumentUrlDescription = reader[5] as string,
                        DefinitionType = (AgreementType)reader.GetInt32(6),
                        DefinitionRule = (AgreementRule)reader.GetInt32(7),
                        GroupName = reader[8] as string,
                        GroupCodename = reader.GetString(9),
                        DefinitionExternalId = reader[10] as string
                    });
                }
            }

            return response;
        }

        /// <summary>
        /// Stores the user's value for each agreement given, and a history entry for each with
        /// <paramref name="logHistory"/>; stores nothing where any definition does not exist.
        /// </summary>
        private T Set<T>(string userToken, UserAgreementToSet[] agreements, string ip, bool logHistory, DateTimeOffset? changeDate, string changeComment)
            where T : ServiceResponse, new()
        {
            // Taken once so that every row written in this call shares one LastChangeDate, and so
            // that history rows use it when no change date is given.
            DateTimeOffset now = DateTimeOffset.UtcNow;
            using (SqliteConnection connection = Open())
            using (SqliteTransaction transaction = connection.BeginTransaction())
            {
                string exists = "SELECT COUNT(*) FROM AgreementDefinitions WHERE Id = $id";
                List<int> missing = new List<int>();
                // Each Id is checked before any write, so a batch with one unknown Id stores
                // nothing; an empty batch finds nothing missing, writes nothing and still returns
                // success.
                foreach (UserAgreementToSet agreement in agreements)
                {
                    if ((long)Command(connection, exists, ("$id", agreement.AgreementDefinitionId)).ExecuteScalar() == 0)
                    {
                        missing.Add(agreement.AgreementDefinitionId);
                    }
                }

                if (missing.Count > 0)
                {
                    // The message lists every unknown Id in input order, a repeated one as often
                    // as it appears: Ids 5 and 99 give "Agreement definitions not found: 5, 99".
                    // Returning here disposes the transaction without Commit.
                    return new ServiceError<T>().AgreementsMissing("Agreement definitions not found: " + string.Join(", ", missing));
                }

                // INSERT OR REPLACE overwrites a row that collides on a uniqueness constraint of
                // UserAgreements, which is how a later set replaces an earlier value.
                string sql = "INSERT OR REPLACE INTO UserAgreements (UserToken, DefinitionId, Value, LastChangeIp, LastChangeDate)"
                    + " VALUES ($userToken, $id, $value, $ip, $now);";
                if (logHistory)
                {
                    // The history insert is appended to the same command text, so both statements
                    // run with one parameter set; $changeDate and $comment are bound on every
                    // call, even when this statement is absent.
                    sql += " INSERT INTO UserAgreementHistory (UserToken, DefinitionId, Value, Ip, ChangeDate, Comment)"
                        + " VALUES ($userToken, $id, $value, $ip, $changeDate, $comment);";
                }

                // Rows are written in array order, so when an Id appears twice the value written
                // last is the one that stays.
                foreach (UserAgreementToSet agreement in agreements)
                {
                    Command(connection, sql, ("$userToken", userToken), ("$id", agreement.AgreementDefinitionId),
                        ("$value", agreement.ValueToSet), ("$ip", ip), ("$now", now),
                        ("$changeDate", changeDate ?? now), ("$comment", changeComment)).ExecuteNonQuery();
                }

                transaction.Commit();
            }

            return new T();
        }

        /// <summary>
        /// Returns an opened connection that the caller owns and must dispose.
        /// </summary>
        private SqliteConnection Open()
        {
            SqliteConnection connection = new SqliteConnection(connectionString);
            connection.Open();
            return connection;
        }

        private static SqliteCommand Command(SqliteConnection connection, string sql, params (string Name, object Value)[] parameters)
        {
            SqliteCommand command = connection.CreateCommand();
            command.CommandText = sql;
            foreach ((string name, object value) in parameters)
            {
                // ADO.NET represents SQL NULL as DBNull.Value, so a null argument such as a
                // missing Ip or comment is stored as NULL.
                command.Parameters.AddWithValue(name, value ?? DBNull.Value);
            }

            return command;
        }
    }
}
