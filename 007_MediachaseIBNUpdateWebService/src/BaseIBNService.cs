using System;
using System.Web;
using System.Web.Services;
using Mediachase.Ibn;

namespace Mediachase.IBN.UpdateWebService
{
	/// <summary>
	/// Base of the update services: every web method logs in first, as the report data source
	/// does, against the company database that the request's host name selects.
	/// </summary>
	public class BaseIBNService : WebService
	{
		/// <summary>
		/// Any failure, from the domain lookup, a wrong password or an inactive account, leaves as
		/// the same message.
		/// </summary>
		protected UserLight Authenticate(string UserName, string UserPassword)
		{
			try
			{
				Security.SetPortalConnection(HttpContext.Current.Request.Url.Host);
				UserLight user = Security.GetUser(UserName, UserPassword);
				if (user == null)
					throw new Exception("Exception in user authentication");
				return user;
			}
			catch
			{
				throw new Exception("Exception in user authentication");
			}
		}
	}
}
