/*
 * Builds an HTML snippet that posts a set of values to a URL. It emits a form of hidden inputs,
 * followed by a script that submits that form as soon as the browser parses it.
 */
using System.Collections.Generic;
using System.Linq;
using System.Net;
using System.Text;

namespace ZalvaTro.Infrastructure
{
    public class Tools
    {
        public static string pubFunPreparePOSTForm(string varURL, Dictionary<string, string> varData)
        {
            // Serves as the form's id and name and as the property the script reads from document,
            // so all three uses must match.
            string varFormName = "PostForm";

            StringBuilder res = new StringBuilder();


            res.Append(@"<form id=""" + varFormName + @""" name=""" + varFormName + @""" action=""" + WebUtility.HtmlEncode(varURL) + @""" method=""POST"">");

            // An empty dictionary yields a form with no inputs, which still gets submitted.
            foreach (KeyValuePair<string, string> l_itm in varData)
            {
                res.Append(@"<input type=""hidden"" name=""" + WebUtility.HtmlEncode(l_itm.Key) + @""" value=""" + WebUtility.HtmlEncode(l_itm.Value) + @""">");

            }
            res.Append(@"</form>");
            StringBuilder l_script = new StringBuilder();

            l_script.Append(@"<script language='javascript'>");
            l_script.Append("var v" + varFormName + @" = document." + varFormName + @";");
            l_script.Append(@"v" + varFormName + @".submit();");
            l_script.Append(@"</script>");

            return res.ToString() + l_script.ToString();
        }
    }
}
