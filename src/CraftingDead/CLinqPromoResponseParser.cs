/*
 * Parses an XML promo response into a CPromoManager.Response. The expected layout is a root xml
 * element containing a list of app elements, each with name, bundleid, url, urlMoreGames and image
 * children, plus a settings child of xml. Text values are trimmed, and a missing or empty child
 * becomes an empty string. The method returns null for empty input, for a missing xml or list
 * element, for an app with no bundle id, and for any exception.
 */
using System;
using System.Collections.Generic;
using System.Xml.Linq;
using SolvoTix;

namespace CraftingDead {
	public class CLinqPromoResponseParser : CPromoManager.Response.Parser {
		#region implemented abstract members of Parser

		public CLinqPromoResponseParser () {
		}

		public CPromoManager.Response ParseResponse (string response) {
			try {
				if (string.IsNullOrEmpty (response)) {
					return null;
				}
				CPromoManager.Response promoResponse = new CPromoManager.Response ();
				XDocument root = XDocument.Parse (response);
				XElement xml = root.Element ("xml");
				if(null == xml)
				{
					return null;
				}
				XElement list = xml.Element ("list");
				if (null == list) {
					return null;
				}
				// An empty list element still produces a response, with no app entries.
				IEnumerable<XElement> appsData = list.Elements ("app");
				if(null == appsData)
				{
					return null;
				}
				foreach (XElement appData in appsData) {
					string name = XElementChildStringValue (appData, "name", string.Empty);
					string bundleName = XElementChildStringValue (appData, "bundleid", string.Empty);
					string url = XElementChildStringValue (appData, "url", string.Empty);
					string urlMoreGames = XElementChildStringValue (appData, "urlMoreGames", string.Empty);
					string imageName = XElementChildStringValue (appData, "image", string.Empty);
					// One app without a bundle id makes the whole response null, including the
					// apps that were already parsed.
					if(string.IsNullOrEmpty (bundleName))
					{
						return null;
					}
					promoResponse.appInfos.Add(
                        new CPromoManager.Response.AppInfo(
							name, 
							bundleName, 
							url, 
							urlMoreGames, 
							imageName));
				}
                promoResponse.settingsJson =
                    XElementChildStringValue(xml, "settings", string.Empty);

				return promoResponse;
			} catch (Exception) {
				return null;
			}
		}

		private string XElementChildStringValue(XElement xel, string childName, string def)
		{
			XElement child = xel.Element (childName);
			if (null == child) {
				return def;
			}
			// The emptiness check runs before trimming, so a child holding only spaces returns an
			// empty string, not def. For example, a bundleid element containing "  " yields "",
			// and the app is then rejected.
			if (string.IsNullOrEmpty (child.Value))
            {
				return def;
            }
			return child.Value.Trim ();
		}
		#endregion
	}
}
