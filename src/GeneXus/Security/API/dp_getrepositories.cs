/*
 * Forwards an admin user name and password to the "adp_getrepositories" class in
 * Artech.Security.API, which ClassLoader loads by name. execute stores both values, calls
 * initialize, then passes them with the shared context and cleans up. executeSubmit instead hands
 * them to a queued COM object.
 */
using System;
using System.Runtime.InteropServices;
using GeneXus.Application;
using GeneXus.Data;
using GeneXus.Metadata;
using GeneXus.Procedure;
using GeneXus.Utils;
using Artech.Security.API;
namespace GeneXus.Security.API
{
	public class dp_getrepositories : GXProcedure
	{
		private string AV3pAdminUserPass;
		private string AV2pAdminUserName;
		private IGxDataStore dsGAM;
		private IGxDataStore dsDefault;
		private Object[] args;
		public dp_getrepositories()
		{
			context = new GxContext();
			// Only this constructor loads data stores, because it builds its own context.
			GeneXus.Data.NTier.DataStoreUtil.LoadDataStores(context);
			dsGAM = context.GetDataStore("GAM");
			dsDefault = context.GetDataStore("Gam");
			IsMain = true;
		}

		public dp_getrepositories( IGxContext context )
		{
			this.context = context;
			IsMain = false;
			dsGAM = context.GetDataStore("GAM");
			dsDefault = context.GetDataStore("Gam");
		}

		public void execute( string aP0_pAdminUserName ,
						     string aP1_pAdminUserPass )
		{
			this.AV2pAdminUserName = aP0_pAdminUserName;
			this.AV3pAdminUserPass = aP1_pAdminUserPass;
			initialize();
			executePrivate();
		}

		public void executeSubmit( string aP0_pAdminUserName ,
								   string aP1_pAdminUserPass )
		{
			Iadp_getrepositoriesQC job = null;
			try
			{
				Marshal.BindToMoniker("new:GeneXus.Security.API.adp_getrepositoriesQC");
				// Two monikers are bound, but only the queued one is kept and called.
				job = (Iadp_getrepositoriesQC)Marshal.BindToMoniker("queue:/new:GeneXus.Security.API.adp_getrepositoriesQC");
				job.execute(aP0_pAdminUserName, aP1_pAdminUserPass );
			}
			finally
			{
				// job stays null if binding throws, so there is nothing to release.
				if ((job!=null))
				{
					Marshal.ReleaseComObject(job);
				}
			}
		}

		private void executePrivate( )
		{
			args = new object[]{AV2pAdminUserName, AV3pAdminUserPass};
			ClassLoader.Execute("adp_getrepositories","Artech.Security.API","adp_getrepositories", new object[]{context}, "execute", args);
			// If the loaded class throws, this cleanup is skipped.
			cleanup();
		}

		public override void cleanup( )
		{
			CloseOpenCursors();
			// Connections close only when the parameterless constructor created the context.
			if ( IsMain )
			{
				context.CloseConnections();
			}
		}

		protected void CloseOpenCursors()
		{
		}

		public override void initialize( )
		{
		}

	}

}
