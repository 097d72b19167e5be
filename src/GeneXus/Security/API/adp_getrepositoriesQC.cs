/*
 * Exposes the getrepositories procedure as a COM+ serviced component, passing the admin
 * credentials through and logging failures instead of throwing them.
 */
using System;
using GeneXus;
using System.EnterpriseServices;
using GeneXus.Mail;
using System.Security.Principal;
using System.Xml.Serialization;
using GeneXus.Utils;
using Artech.Security.API;

namespace GeneXus.Security.API {
   /// <summary>
   /// NotSupported keeps each call outside any COM+ transaction.
   /// </summary>
   [Transaction(TransactionOption.NotSupported)]
   public class adp_getrepositoriesQC : ServicedComponent, Iadp_getrepositoriesQC
   {
      public void execute(string aP0_pAdminUserName ,
                           string aP1_pAdminUserPass )
      {
         try
         {
            new adp_getrepositories().execute(aP0_pAdminUserName, aP1_pAdminUserPass );
         }
         catch (Exception e)
         {
            // The exception is logged and swallowed, so callers get no sign of failure.
            GXUtil.SaveToEventLog("GeneXus 18 U6 - Trunk", e);
         }
      }
   }
}
