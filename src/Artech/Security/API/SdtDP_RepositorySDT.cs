/*
 * Holds one repository's Id, Name, Description and Version as a data contract in the
 * artech.security namespace, so JSON serialization writes them under those names in that order;
 * the context argument is not used.
 */
using System.Runtime.Serialization;
using GeneXus.Application;
namespace Artech.Security.API
{
	[DataContract(Namespace = "artech.security")]
	public class SdtDP_RepositorySDT
	{
		public SdtDP_RepositorySDT( IGxContext context )
		{
		}

		[DataMember(Name = "Id", Order = 1)]
		public string gxTpr_Id { get; set; }

		[DataMember(Name = "Name", Order = 2)]
		public string gxTpr_Name { get; set; }

		[DataMember(Name = "Description", Order = 3)]
		public string gxTpr_Description { get; set; }

		[DataMember(Name = "Version", Order = 4)]
		public string gxTpr_Version { get; set; }
	}
}
