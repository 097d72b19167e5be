using System.EnterpriseServices;
[assembly: ApplicationQueuing(Enabled = true, QueueListenerEnabled = true)]
namespace Artech.Security.API
{
	/// <summary>
	/// The queue moniker records calls to this interface for the adp_getrepositoriesQC components.
	/// </summary>
	[InterfaceQueuing]
	public interface Iadp_getrepositoriesQC
	{
		void execute( string aP0_pAdminUserName ,
					  string aP1_pAdminUserPass );
	}
}
