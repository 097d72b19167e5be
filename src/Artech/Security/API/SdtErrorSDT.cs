/*
 * Holds one error's code and message as a data contract, serialized as Code then Message; the
 * context argument is not used.
 */
using System.Runtime.Serialization;
using GeneXus.Application;
namespace Artech.Security.API
{
	[DataContract(Namespace = "artech.security")]
	public class SdtErrorSDT
	{
		public SdtErrorSDT( IGxContext context )
		{
		}

		[DataMember(Name = "Code", Order = 1)]
		public string gxTpr_Code { get; set; }

		[DataMember(Name = "Message", Order = 2)]
		public string gxTpr_Message { get; set; }
	}
}
