namespace Dordenor.Video.Agreements
{
    using System;
    using System.IO;
    using global::Dordenor.Video.Agreements.Messages;
    using Microsoft.AspNetCore.Builder;
    using Microsoft.Data.Sqlite;
    using Microsoft.Extensions.Configuration;

    /// <summary>
    /// Starts the back end: lays out the database named by the "Agreements" connection string from
    /// schema.sql, and serves each <see cref="IAgreementService"/> method as POST /&lt;method name&gt;,
    /// its args and response as JSON.
    /// </summary>
    public class Program
    {
        public static void Main(string[] args)
        {
            WebApplication app = WebApplication.CreateBuilder(args).Build();
            string connectionString = app.Configuration.GetConnectionString("Agreements");
            using (SqliteConnection connection = new SqliteConnection(connectionString))
            {
                connection.Open();
                SqliteCommand command = connection.CreateCommand();
                command.CommandText = File.ReadAllText(Path.Combine(AppContext.BaseDirectory, "schema.sql"));
                command.ExecuteNonQuery();
            }

            IAgreementService service = new AgreementService(connectionString);
            app.MapPost("/SetUserAgreement", (SetUserAgreementArgs request) => service.SetUserAgreement(request));
            app.MapPost("/SetUserAgreements", (SetUserAgreementsArgs request) => service.SetUserAgreements(request));
            app.MapPost("/GetUserAgreements", (GetUserAgreementsArgs request) => service.GetUserAgreements(request));
            app.MapPost("/GetAgreements", (GetAgreementsArgs request) => service.GetAgreements(request));
            app.Run();
        }
    }
}
