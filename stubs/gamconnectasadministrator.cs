// Stand-in for the security product's administrator sign-in: it opens the "GAM" data store's
// connection with the given user name and password, so that the database server checks them.
using System.Data.Common;
using GeneXus.Application;
using GeneXus.Data;
using GeneXus.Utils;
using Npgsql;

namespace Artech.Security.API
{
	public class gamconnectasadministrator
	{
		private IGxContext context;

		public gamconnectasadministrator( IGxContext context )
		{
			this.context = context;
		}

		public void execute( string aP0_UserName ,
							 string aP1_UserPassword ,
							 out bool aP2_isOK ,
							 out GXBaseCollection<SdtErrorSDT> aP3_Errors )
		{
			aP3_Errors = new GXBaseCollection<SdtErrorSDT>(context, "ErrorSDT", "artech.security");
			IGxDataStore dataStore = context.GetDataStore("GAM");
			NpgsqlConnectionStringBuilder builder = new NpgsqlConnectionStringBuilder(dataStore.ConnectionString);
			builder.Username = aP0_UserName;
			builder.Password = aP1_UserPassword;
			dataStore.Connection = new NpgsqlConnection(builder.ConnectionString);
			try
			{
				dataStore.Connection.Open();
				aP2_isOK = true;
			}
			catch (DbException e)
			{
				SdtErrorSDT error = new SdtErrorSDT(context);
				error.gxTpr_Code = (e as PostgresException)?.SqlState ?? "";
				error.gxTpr_Message = e.Message;
				aP3_Errors.Add(error, 0);
				aP2_isOK = false;
			}
		}
	}
}
