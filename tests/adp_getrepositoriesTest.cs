/*
 * Checks the repository listing four ways by comparing console text: through its command-line
 * entry, its in-process procedure, a caller's context and its queued component. xUnit builds a new
 * instance for each test, so each test gets freshly reloaded rows and a new StringWriter as
 * standard output.
 */
using System;
using System.Data;
using System.IO;
using Artech.Security.API;
using GeneXus.Application;
using GeneXus.Configuration;
using GeneXus.Data.NTier;
using GeneXus.Security.API;
using Npgsql;
using Xunit;

// One class, so the tests that share the console run one at a time.
public class adp_getrepositoriesTest
{
	static readonly string settings = Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "gam.config");
	/// <summary>
	/// Only row two appears, with its stored " r2" shown as r2 and its null description shown as an
	/// empty string.
	/// </summary>
	const string repositories = "[{\"Id\":\"r2\",\"Name\":\"Repo Two\",\"Description\":\"\",\"Version\":\"v2\"}]\n>>> Success\n";
	StringWriter output = new StringWriter();

	// db/setup.sh creates the administrator gamadmin with the password "gam admin".
	public adp_getrepositoriesTest( )
	{
		using (NpgsqlConnection connection = new NpgsqlConnection("Host=localhost;Database=gam;Username=gamadmin;Password=gam admin"))
		{
			connection.Open();
			// unnest pairs the five arrays element by element into rows 1 and 2; with no column
			// list, gam.Repository's columns must follow this order.
			NpgsqlCommand command = new NpgsqlCommand("DELETE FROM gam.Repository; INSERT INTO gam.Repository SELECT * FROM unnest(@id, @guid, @name, @dsc, @ver)", connection);
			command.Parameters.AddWithValue("id", new[] { 1, 2 });
			command.Parameters.AddWithValue("guid", new[] { "92b783a2-2a50-4261-8ba7-684fb780967d", " r2" });
			command.Parameters.AddWithValue("name", new[] { "GAM", "Repo Two" });
			command.Parameters.AddWithValue("dsc", new[] { "fixed", null });
			command.Parameters.AddWithValue("ver", new[] { "1", "v2" });
			command.ExecuteNonQuery();
		}
		Console.SetOut(output);
	}

	[Fact]
	public void CommandLineListsRepositories( )
	{
		// The %20 in the argument stands for the space in the password "gam admin"; 0 means
		// success.
		Assert.Equal(0, adp_getrepositories.Main(new[] { "gamadmin", "gam%20admin", "\\config:" + settings }));
		Assert.Equal(repositories, output.ToString());
	}

	[Fact]
	public void WrongPasswordGivesTheServersError( )
	{
		adp_getrepositories.Main(new[] { "a%20b%20%20c", "wrong", "\\config:" + settings });
		// 28P01 is PostgreSQL's SqlState for a failed password check.
		Assert.Equal("[{\"Code\":\"28P01\",\"Message\":\"28P01: password authentication failed for user \\\"a b%20c\\\"\"}]\n>>> Error\n", output.ToString());
	}

	[Fact]
	public void InProcessCallListsRepositories( )
	{
		Config.ConfigFileName = settings;
		new dp_getrepositories().execute("gamadmin", "gam%20admin");
		Assert.Equal(repositories, output.ToString());
	}

	[Fact]
	public void CallersContextStaysOpen( )
	{
		Config.ConfigFileName = settings;
		GxContext context = new GxContext();
		DataStoreUtil.LoadDataStores(context);
		new adp_getrepositories(context).execute("gamadmin", "gam%20admin");
		// With a caller's context the GAM connection must stay open afterwards, so the test closes
		// it itself.
		Assert.Equal(ConnectionState.Open, context.GetDataStore("GAM").Connection.State);
		context.CloseConnections();
	}

	[Fact]
	public void FailuresAreLogged( )
	{
		string badSettings = Path.GetTempFileName();
		// The unterminated root element makes reading these settings fail.
		File.WriteAllText(badSettings, "<configuration");
		StringWriter errors = new StringWriter();
		Console.SetError(errors);
		Config.ConfigFileName = badSettings;
		// The failure goes to standard error instead of reaching the caller, and Main returns 1
		// with nothing written to standard output.
		new GeneXus.Security.API.adp_getrepositoriesQC().execute("gamadmin", "gam%20admin");
		Assert.StartsWith("GeneXus 18 U6 - Trunk: System.Configuration.ConfigurationErrorsException", errors.ToString());
		Assert.Equal(1, adp_getrepositories.Main(new[] { "gamadmin", "gam%20admin", "\\config:" + badSettings }));
		Assert.Equal("", output.ToString());
	}
}
