/*
 * Checks once whether a newer release exists by reading the server url, API version and current
 * version number from app settings and sending one GET with a token header. The outcome is shown
 * in a message box. The response body must be a bare integer. A body that is not an integer, or a
 * failed status, gives the could-not-fetch message, and an Unauthorized reason phrase is reported
 * on its own. Each call blocks on .Result, so the program waits for the server before exiting.
 */
using System;
using System.Configuration;
using System.Net.Http;
using System.Windows.Forms;

namespace UpdateChecker
{
    class Program
    {
        static void Main(string[] args)
        {
            //http://stackoverflow.com/questions/28286086/default-securityprotocol-in-net-4-5
            //http://www.2cto.com/kf/201507/420134.html
            //http://stackoverflow.com/questions/28286086/default-securityprotocol-in-net-4-5
            System.Net.ServicePointManager.SecurityProtocol = System.Net.SecurityProtocolType.Tls | System.Net.SecurityProtocolType.Tls11 | System.Net.SecurityProtocolType.Tls12;
            HttpClient httpClient = new HttpClient
            {
                DefaultRequestHeaders = { { "Token", "YOUR_API_TOKEN" } }
            };

            string strServerURL = ConfigurationManager.AppSettings["url"];
            httpClient.BaseAddress = new Uri(strServerURL);

            string strApiVer = ConfigurationManager.AppSettings["apiver"];
            var result = httpClient.GetAsync(string.Format("api/{0}?json=true", strApiVer)).Result;
            
            // int.Parse throws if "ver" is missing or not numeric, and this happens after the
            // request has already been sent.
            int nCurVer = int.Parse(ConfigurationManager.AppSettings["ver"]);
            // Compares the reason phrase text, not the status code, so only the exact phrase
            // "Unauthorized" takes this branch.
            if (result.ReasonPhrase != "Unauthorized")
            {
                if (result.IsSuccessStatusCode)
                {
                    string strLastVer = result.Content.ReadAsStringAsync().Result;
                    int nLastVer = 0;
                    if (int.TryParse(strLastVer, out nLastVer))
                    {
                        // Equal counts as current: server 5 with local 5 shows the up-to-date
                        // message, while server 6 shows the update notice.
                        if (nLastVer <= nCurVer)
                        {
                            MessageBox.Show(string.Format("已是正式發佈最新版本！\n\nVer. {0}", nCurVer));
                        }
                        else
                        {
                            MessageBox.Show("已有更新版本，請至 THCS 下載。");
                        }
                    }
                    else
                    {
                        MessageBox.Show(string.Format("無法取得最新發佈版次！\n\nVer. {0}", nCurVer));
                    }
                }
                else
                {
                    MessageBox.Show(string.Format("無法取得最新發佈版次！\n\nVer. {0}", nCurVer));
                }
            }
            else
            {
                MessageBox.Show("Unauthorized");
            }
        }
    }
}
