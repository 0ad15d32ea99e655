/*
 * Builds the request's host name in lower case, prefixed by the Alias value and a dot when one is
 * supplied.
 */
using System;
using System.Web;
using System.Web.Security;
using System.Web.UI;
using System.Web.UI.HtmlControls;
using System.Web.UI.WebControls;
using System.Web.UI.WebControls.WebParts;

namespace Bralarex.Function.Site
{
    public sealed class URLClass
    {
        public string GetDom(HttpRequest Request)
        {

            // Only the host is lower-cased; the alias is added with its original casing.
            string dom = Request.Url.Host.ToLower();
            string sottoDomainio = "";
            if (Request.Params["Alias"] != null) sottoDomainio = Request.QueryString["Alias"];

            if (sottoDomainio == "")
            {
                return dom;
            }
            else
            {
                // For host "Example.com" and Alias "shop" this returns "shop.example.com".
                return sottoDomainio + "." + dom;
            }
        }   
    }

}
