/*
 * Lists the repository records held in the GAM data store after logging in as administrator, and
 * reports the outcome through status messages. Every entry point (the serviced-component wrapper,
 * Main, executeCmdLine, or a direct call) ends in execute. execute stores the two credentials,
 * calls initialize to build the collections and the cursor provider, then runs executePrivate.
 * executePrivate unescapes the credentials and connects through gamconnectasadministrator. On
 * success it walks cursor P00BX2, defined in adp_getrepositories__default, and copies each row
 * into a repository item. It then emits either the repository collection or the error list as
 * JSON, followed by a marker line.
 */
using System;
using System.Collections;
using System.Web;
using System.Web.Services;
using System.Web.UI;
using System.Web.UI.WebControls;
using System.Web.UI.HtmlControls;
using System.Xml.Serialization;
using GeneXus.Application;
using GeneXus.Cache;
using GeneXus.Configuration;
using GeneXus.Data;
using GeneXus.Data.NTier;
using GeneXus.Data.NTier.ADO;
using GeneXus.Procedure;
using GeneXus.Utils;
using System.EnterpriseServices;
namespace Artech.Security.API
{
	/// <summary>
	/// Runs the procedure outside any COM+ transaction and never rethrows: an exception is written
	/// to the event log and the call returns normally.
	/// </summary>
	[Transaction(TransactionOption.NotSupported)]
	public class adp_getrepositoriesQC : ServicedComponent, Iadp_getrepositoriesQC
	{
		public void execute( string aP0_pAdminUserName ,
							string aP1_pAdminUserPass )
		{
			try
			{
				// The parameterless constructor sets IsMain, so cleanup closes the context's
				// connections when this call finishes.
				new adp_getrepositories().execute( aP0_pAdminUserName , aP1_pAdminUserPass );
			}
			catch  (Exception e)
			{
				GXUtil.SaveToEventLog("GeneXus 15 U12 - Trunk", e);
			}
		}
	}

	public class adp_getrepositories : GXProcedure
	{
		public static int Main( string[] args )
		{
			try
			{
				System.Collections.ArrayList newArgs = new System.Collections.ArrayList();
				foreach (string arg in args)
				{
					// A "\config:" argument sets the config file name from the text after its
					// 8-character prefix and is dropped, so it never shifts the positions of the
					// user name and password.
					if (arg.StartsWith("\\config:"))
						Config.ConfigFileName = arg.Substring(8);
					else
						newArgs.Add(arg);
				}
				args = (string[])newArgs.ToArray(typeof(string));
				string aP0_pAdminUserName = "" ;
				string aP1_pAdminUserPass = "" ;
				// Missing positional arguments become empty strings, and arguments beyond the
				// second are ignored.
				if (0 < args.Length)
				{
					aP0_pAdminUserName = args[0];
				}
				else
				{
					aP0_pAdminUserName = "";
				}
				if (1 < args.Length)
				{
					aP1_pAdminUserPass = args[1];
				}
				else
				{
					aP1_pAdminUserPass = "";
				}
				new adp_getrepositories().execute( aP0_pAdminUserName, aP1_pAdminUserPass );
				return 0;
			}
			catch  (Exception e)
			{
				// HandleException turns a failure into the process exit code; a normal run returns
				// 0.
				return GXUtil.HandleException(e, "adp_getrepositories", args);
			}
		}

		/// <summary>
		/// Maps arguments by position like Main, but does no "\config:" filtering and runs on this
		/// instance.
		/// </summary>
		public void executeCmdLine(string[] args)
		{
			string aP0_pAdminUserName = "" ;
			string aP1_pAdminUserPass = "" ;
			if (0 < args.Length)
			{
				aP0_pAdminUserName = args[0];
			}
			else
			{
				aP0_pAdminUserName = "";
			}
			if (1 < args.Length)
			{
				aP1_pAdminUserPass = args[1];
			}
			else
			{
				aP1_pAdminUserPass = "";
			}
			execute( aP0_pAdminUserName, aP1_pAdminUserPass);
		}

		public adp_getrepositories( )
		{
			context = new GxContext(  );
			// Data stores are loaded into the new context before the GAM and Default stores are
			// looked up.
			DataStoreUtil.LoadDataStores( context);
			dsGAM = context.GetDataStore("GAM");
			dsDefault = context.GetDataStore("Default");
			IsMain = true;
			context.SetDefaultTheme("Modern");
		}

		/// <summary>
		/// With a caller-supplied context IsMain is false, so cleanup leaves that context's
		/// connections open.
		/// </summary>
		public adp_getrepositories( IGxContext context )
		{
			this.context = context;
			IsMain = false;
			dsGAM = context.GetDataStore("GAM");
			dsDefault = context.GetDataStore("Default");
		}

		public void release( )
		{
		}

		public void execute( string aP0_pAdminUserName ,
							 string aP1_pAdminUserPass )
		{
			// initialize resets the derived AV10 and AV11 values but not these raw inputs, so they
			// can be stored first.
			this.AV16pAdminUserName = aP0_pAdminUserName;
			this.AV15pAdminUserPass = aP1_pAdminUserPass;
			initialize();
			executePrivate();
		}

		void executePrivate( )
		{
			// Double "%20" is parked behind a temporary marker, single "%20" becomes a space, then
			// the marker is restored as one "%20": "a%20b%20%20c" gives "a b%20c".
			AV10AdminUserName = StringUtil.StringReplace( StringUtil.StringReplace( StringUtil.StringReplace( AV16pAdminUserName, "%20%20", "__#|#__#|#__#|#__"), "%20", " "), "__#|#__#|#__#|#__", "%20");
			AV11AdminUserPass = StringUtil.StringReplace( StringUtil.StringReplace( StringUtil.StringReplace( AV15pAdminUserPass, "%20%20", "__#|#__#|#__#|#__"), "%20", " "), "__#|#__#|#__#|#__", "%20");
			new gamconnectasadministrator(context ).execute( AV10AdminUserName,  AV11AdminUserPass, out  AV14isOK, out  AV12Errors) ;
			if ( AV14isOK )
			{
				// The collection starts empty, so only rows read in this run are reported.
				AV9RepositoryCollection.Clear();
				/* Using cursor P00BX2 */
				pr_default.execute(0);
				// Status 101 ends the loop; on each pass getResults has filled the one-element
				// P00BX2 arrays with the current row, and readNext advances.
				while ( (pr_default.getStatus(0) != 101) )
				{
					A285RepGUID = P00BX2_A285RepGUID[0];
					A225RepDsc = P00BX2_A225RepDsc[0];
					n225RepDsc = P00BX2_n225RepDsc[0];
					A446RepName = P00BX2_A446RepName[0];
					A200RepVer = P00BX2_A200RepVer[0];
					A1RepId = P00BX2_A1RepId[0];
					AV8Repository = new SdtDP_RepositorySDT(context);
					// Each text field is trimmed, which removes the padding of the fixed-length
					// columns read in getResults.
					AV8Repository.gxTpr_Description = StringUtil.Trim( A225RepDsc);
					AV8Repository.gxTpr_Id = StringUtil.Trim( A285RepGUID);
					AV8Repository.gxTpr_Name = StringUtil.Trim( A446RepName);
					AV8Repository.gxTpr_Version = StringUtil.Trim( A200RepVer);
					AV9RepositoryCollection.Add(AV8Repository, 0);
					pr_default.readNext(0);
				}
				pr_default.close(0);
				// The JSON line is always sent before the marker line.
				this.context.StatusMessage( AV9RepositoryCollection.ToJSonString(false) );
				this.context.StatusMessage( ">>> Success" );
			}
			else
			{
				this.context.StatusMessage( AV12Errors.ToJSonString(false) );
				this.context.StatusMessage( ">>> Error" );
			}
			// cleanup runs on both branches and ends with exitApplication.
			cleanup();
		}

		public override void cleanup( )
		{
			CloseOpenCursors();
			if ( IsMain )
			{
				context.CloseConnections();
			}
			exitApplication();
		}

		protected void CloseOpenCursors( )
		{
		}

		public override void initialize( )
		{
			AV10AdminUserName = "";
			AV11AdminUserPass = "";
			AV12Errors = new GXBaseCollection<SdtErrorSDT> (context, "ErrorSDT", "artech.security");
			AV9RepositoryCollection = new GXBaseCollection<SdtDP_RepositorySDT> (context, "DP_RepositorySDT", "artech.security");
			scmdbuf = "";
			// These one-element arrays are the row buffer; their order in the array given to
			// DataStoreProvider must match buf indexes 0 to 5 in getResults.
			P00BX2_A285RepGUID = new string[] {""} ;
			P00BX2_A225RepDsc = new string[] {""} ;
			P00BX2_n225RepDsc = new bool[] {false} ;
			P00BX2_A446RepName = new string[] {""} ;
			P00BX2_A200RepVer = new string[] {""} ;
			P00BX2_A1RepId = new int[1] ;
			A285RepGUID = "";
			A225RepDsc = "";
			A446RepName = "";
			A200RepVer = "";
			AV8Repository = new SdtDP_RepositorySDT(context);
			pr_default = new DataStoreProvider(context, new adp_getrepositories__default(),
				new Object[][] {
					new Object[] {
					P00BX2_A285RepGUID, P00BX2_A225RepDsc, P00BX2_n225RepDsc, P00BX2_A446RepName, P00BX2_A200RepVer, P00BX2_A1RepId
					}
				}
			);
			/* GeneXus formulas. */
			context.Gx_err = 0;
		}

		private int A1RepId ;
		private string AV15pAdminUserPass ;
		private string AV11AdminUserPass ;
		private string scmdbuf ;
		private string A285RepGUID ;
		private string A225RepDsc ;
		private string A446RepName ;
		private string A200RepVer ;
		private bool AV14isOK ;
		private bool n225RepDsc ;
		private string AV16pAdminUserName ;
		private string AV10AdminUserName ;
		private IGxDataStore dsGAM ;
		private IGxDataStore dsDefault ;
		private IDataStoreProvider pr_default ;
		private string[] P00BX2_A285RepGUID ;
		private string[] P00BX2_A225RepDsc ;
		private bool[] P00BX2_n225RepDsc ;
		private string[] P00BX2_A446RepName ;
		private string[] P00BX2_A200RepVer ;
		private int[] P00BX2_A1RepId ;
		private GXBaseCollection<SdtErrorSDT> AV12Errors ;
		private GXBaseCollection<SdtDP_RepositorySDT> AV9RepositoryCollection ;
		private SdtDP_RepositorySDT AV8Repository ;
	}

	public class adp_getrepositories__default : DataStoreHelperBase, IDataStoreHelper
	{
		/// <summary>
		/// Definitions must exist before the cursor is built from def[0].
		/// </summary>
		public ICursor[] getCursors( )
		{
			cursorDefinitions();
			return new Cursor[] {
			new ForEachCursor(def[0])
			};
		}

		/// <summary>
		/// Static, so it is built once on the first getCursors call and shared by every instance.
		/// </summary>
		private static CursorDef[] def;

		private void cursorDefinitions( )
		{
			if ( def == null )
			{
				Object[] prmP00BX2;
				prmP00BX2 = new Object[] {
				};
				// The query takes no parameters, which is why prmP00BX2 is empty and setParameters
				// has no cases; one repository with a fixed GUID is excluded.
				def = new CursorDef[] {
					new CursorDef("P00BX2", "SELECT RepGUID, RepDsc, RepName, RepVer, RepId FROM gam.Repository WHERE RepGUID <> '92b783a2-2a50-4261-8ba7-684fb780967d' ", false, GxErrorMask.GX_NOMASK | GxErrorMask.GX_MASKLOOPLOCK, true, this, prmP00BX2, 100,2, false, false )
				};
			}
		}

		/// <summary>
		/// Columns 1 to 5 are copied into buf with lengths 40, 254, 60 and 60 for the strings;
		/// wasNull(2) records whether the description was null.
		/// </summary>
		public void getResults( int cursor ,
							   IFieldGetter rslt ,
							   Object[] buf )
		{
			switch ( cursor )
			{
					case 0 :
					((string[]) buf[0])[0] = rslt.getString(1, 40);
					((string[]) buf[1])[0] = rslt.getString(2, 254);
					((bool[]) buf[2])[0] = rslt.wasNull(2);
					((string[]) buf[3])[0] = rslt.getString(3, 60);
					((string[]) buf[4])[0] = rslt.getString(4, 60);
					((int[]) buf[5])[0] = rslt.getInt(5);
					return;
			}
		}

		public void setParameters( int cursor ,
								  IFieldSetter stmt ,
								  Object[] parms )
		{
			switch ( cursor )
			{
			}
		}

		/// <summary>
		/// This helper's cursor runs against the GAM data store, not Default.
		/// </summary>
		public string getDataStoreName( )
		{
			return "GAM";
		}

	}

}
