/*
 * Parses the AlertService configuration section into a Hashtable that holds the value attribute of
 * the AlertServiceURL child under that same key; a null section or an absent child yields an empty
 * table.
 */
using System;
using System.Collections;
using System.Configuration;
using System.Xml;

namespace Mediachase.Alert.Service
{
	public class AlertServiceCfg : IConfigurationSectionHandler
	{
		public const string ConfigSection = "AlertService";

		public const string AlertServiceUrl = "AlertServiceURL";

		public object Create(object parent, object configContext, XmlNode section)
		{
			Hashtable config = new Hashtable();

			if (section != null)
			{
				try
				{
					XmlNode alertServiceUrl = section.SelectSingleNode(AlertServiceUrl);
					// A child without a value attribute throws here.
					if (alertServiceUrl != null)
						config[AlertServiceUrl] = alertServiceUrl.Attributes["value"].Value;
				}
				catch (Exception)
				{
					throw;
				}
			}
			return config;
		}
	}
}
